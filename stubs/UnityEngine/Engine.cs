// Stand-in for Unity 4's UnityEngine: the engine loop (frames, messages, coroutines, destroy, Instantiate, scenes), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // field/type serializable flags stand in for Unity's serialization rules

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static int s_assetDepth;
		internal static bool s_inFrame;
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<Object> s_pendingDestroy = new List<Object>();
		internal static List<(Object obj, float at)> s_delayedDestroy = new List<(Object, float)>();
		internal static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static List<string> s_sceneOrder = new List<string>();
		internal static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		internal static string s_pendingLevel;
		internal static HashSet<(Collider, Collider)> s_triggerPairs = new HashSet<(Collider, Collider)>();
		internal static HashSet<string> s_guiPressed = new HashSet<string>(), s_guiPending = new HashSet<string>();

		public static Func<string, Object> ResourceFallback;
		public static List<string> GuiLines = new List<string>();
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		/// <summary>Every LogError/LogException message and every exception a message or coroutine threw (stand-in extra).</summary>
		public static List<string> Errors = new List<string>();

		public static void RegisterScene(string name, Action build)
		{
			if (!s_scenes.ContainsKey(name)) s_sceneOrder.Add(name);
			s_scenes[name] = build;
		}
		public static void RegisterResource(string path, Object asset) => s_resources[path] = asset;

		public static GameObject MakePrefab(string name, Action<GameObject> build = null)
		{
			s_assetDepth++;
			try { var go = new GameObject(name); build?.Invoke(go); return go; }
			finally { s_assetDepth--; }
		}

		public static void PressKey(KeyCode key) => Input.s_pendingKeys.Add(key);
		public static void MouseDown(Vector3 screenPos) { Input.s_pendingMouse = true; Input.s_pendingMousePos = screenPos; }
		public static void PressGuiButton(string label) => s_guiPending.Add(label);

		public static List<GameObject> RootObjects() => s_objects.FindAll(g => !g.m_destroyed && g.m_transform.m_parent == null);

		public static void Reset()
		{
			foreach (var g in s_objects) MarkDestroyed(g);
			s_objects.Clear(); s_coroutines.Clear(); s_pendingDestroy.Clear(); s_delayedDestroy.Clear();
			s_scenes.Clear(); s_sceneOrder.Clear(); s_resources.Clear(); s_triggerPairs.Clear();
			s_guiPressed.Clear(); s_guiPending.Clear(); GuiLines.Clear(); OpenedUrls.Clear(); Errors.Clear();
			s_pendingLevel = null; s_mouseTarget = null; ResourceFallback = null; QuitRequested = false; s_inFrame = false; s_assetDepth = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.s_prefs = null;
			Application.s_loadedLevelName = ""; Application.s_loadedLevel = -1;
			AudioListener.volume = 1f; AudioListener.pause = false;
		}

		// ---------- the frame ----------
		public static void Frame(float dt = 1f / 30f)
		{
			s_inFrame = true;
			try
			{
				Time.Advance(dt);
				Input.BeginFrame();
				s_guiPressed = s_guiPending; s_guiPending = new HashSet<string>();
				RunStarts();
				SendMouseEvents();
				// FixedUpdate runs exactly once per frame whatever fixedDeltaTime is, unlike
				// Unity, which runs it zero or more times to keep a fixed step.
				ForEachLive("FixedUpdate");
				RunCoroutines(typeof(WaitForFixedUpdate));
				ForEachLive("Update");
				RunCoroutines(null);
				ForEachLive("LateUpdate");
				NavMeshAgent.MoveAll();
				CheckTriggers();
				GuiLines.Clear();
				// OnGUI runs once per frame, unlike Unity, which calls it for each GUI event.
				ForEachLive("OnGUI");
				RunCoroutines(typeof(WaitForEndOfFrame));
				ProcessDestroys();
			}
			finally { s_inFrame = false; }
			Input.EndFrame();
			if (s_pendingLevel != null) { string l = s_pendingLevel; s_pendingLevel = null; LoadLevelNow(l); }
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var g in s_objects.ToArray())
				if (!g.m_destroyed && g.activeInHierarchy)
					foreach (var c in g.m_comps) if (c is MonoBehaviour mb && mb.m_onEnabled && !mb.m_destroyed) list.Add(mb);
			return list;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 20; pass++)
			{
				var todo = LiveBehaviours().FindAll(mb => !mb.m_started);
				if (todo.Count == 0) return;
				foreach (var mb in todo)
					if (!mb.m_started && mb.m_onEnabled && !mb.m_destroyed) { mb.m_started = true; Send(mb, "Start", null, false); }
			}
		}

		static void ForEachLive(string message)
		{
			foreach (var mb in LiveBehaviours())
				if (mb.m_started && mb.m_onEnabled && !mb.m_destroyed && FindMessage(mb.GetType(), message, false) != null)
					Send(mb, message, null, false);
		}

		// ---------- messages ----------
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return s_methods[(type, name)] = list.ToArray();
		}

		internal static MethodInfo FindMessage(Type type, string name, bool hasArg, object arg = null)
		{
			MethodInfo zero = null, one = null;
			foreach (var m in Candidates(type, name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) zero ??= m;
				else if (one == null && (arg == null ? !ps[0].ParameterType.IsValueType || !hasArg : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
			}
			return hasArg ? one ?? zero : zero ?? one;
		}

		/// <summary>Calls the named method on the behaviour if it has one; false when it has none.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			var m = FindMessage(mb.GetType(), name, hasArg, arg);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result = null;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
			// Any message whose method returns an IEnumerator is started as a coroutine, Awake and
			// Update included, which Unity does not run as coroutines.
			if (result is IEnumerator routine && !mb.m_destroyed) StartCoroutine(mb, routine, name);
			return true;
		}

		internal static void LogException(Exception e)
		{
			string first = e.StackTrace?.Split('\n')[0].Trim() ?? "";
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + first);
		}

		internal static bool SendToObject(GameObject go, string name, object arg)
		{
			if (Object.IsNull(go)) return false;
			bool any = false;
			foreach (var c in go.m_comps.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed) any |= Send(mb, name, arg, true);
			return any;
		}

		/// <summary>Brings every behaviour under go to the state its activity asks for (Awake, OnEnable, OnDisable).</summary>
		internal static void Sync(GameObject go)
		{
			if (Object.IsNull(go) || go.m_asset) return;
			foreach (var c in go.m_comps.ToArray()) SyncComponent(c);
			foreach (var t in go.m_transform.m_children.ToArray()) Sync(t.m_go);
		}

		internal static void SyncComponent(Component c)
		{
			if (c is MonoBehaviour mb) SyncBehaviour(mb);
			else if (!c.m_awoken && !c.m_asset && !c.m_destroyed && c.m_go.activeInHierarchy) { c.m_awoken = true; c.EngineAwake(); }
		}

		internal static void SyncBehaviour(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.m_asset || mb.m_go == null) return;
			bool active = mb.m_go.activeInHierarchy;
			if (active && !mb.m_awoken)
			{
				mb.m_awoken = true;
				Send(mb, "Awake", null, false);
				if (mb.m_destroyed) return;
				active = mb.m_go.activeInHierarchy;
			}
			bool want = active && mb.m_enabled;
			if (want && !mb.m_onEnabled) { mb.m_onEnabled = true; Send(mb, "OnEnable", null, false); }
			else if (!want && mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable", null, false); }
			if (!active) StopCoroutines(c => c.m_owner == mb);
		}

		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = asm.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types) if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---------- coroutines and invokes ----------
		internal static Coroutine DoneCoroutine(MonoBehaviour owner) => new Coroutine { m_owner = owner, m_done = true };

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return DoneCoroutine(owner);
			var co = new Coroutine { m_owner = owner };
			if (owner.m_destroyed || owner.m_go == null || !owner.m_go.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.m_done = true;
				return co;
			}
			co.m_stack.Push(routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.m_eof = false; co.m_waitFor = null; co.m_waitUntil = float.NegativeInfinity; co.m_resumeFrame = Time.frameCount + 1;
			while (co.m_stack.Count > 0 && !co.m_done)
			{
				var top = co.m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.m_done = true; break; }
				if (co.m_done) break;
				if (!moved) { co.m_stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
				if (y is Coroutine wait) { if (!wait.m_done) co.m_waitFor = wait; return; }
				if (y is WaitForSeconds ws) { co.m_waitUntil = Time.time + ws.m_Seconds; return; }
				if (y is WaitForEndOfFrame) { co.m_eof = true; co.m_resumeFrame = Time.frameCount; return; }
				if (y is WaitForFixedUpdate) { co.m_fixed = true; return; }
				return;
			}
			co.m_done = true;
		}

		static void RunCoroutines(Type phase)
		{
			foreach (var co in s_coroutines.ToArray())
			{
				if (co.m_done || co.m_owner.m_destroyed) { co.m_done = true; continue; }
				if (phase == typeof(WaitForEndOfFrame) ? !co.m_eof : phase == typeof(WaitForFixedUpdate) ? !co.m_fixed : co.m_eof || co.m_fixed) continue;
				if (Time.frameCount < co.m_resumeFrame) continue;
				if (co.m_waitFor != null && !co.m_waitFor.m_done) continue;
				if (Time.time + 1e-5f < co.m_waitUntil) continue;
				co.m_fixed = false;
				Step(co);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (var co in s_coroutines) if (which(co)) co.m_done = true;
		}

		// ---------- destroy ----------
		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t > 0f) s_delayedDestroy.Add((obj, Time.time + t));
			else if (!s_pendingDestroy.Contains(obj)) s_pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			foreach (var d in s_delayedDestroy.ToArray())
				if (Time.time + 1e-5f >= d.at) { s_delayedDestroy.Remove(d); if (!s_pendingDestroy.Contains(d.obj)) s_pendingDestroy.Add(d.obj); }
			for (int guard = 0; s_pendingDestroy.Count > 0 && guard < 100; guard++)
			{
				var list = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (var o in list) DestroyNow(o, true);
			}
		}

		internal static void Walk(GameObject go, Action<GameObject> visit)
		{
			visit(go);
			foreach (var t in go.m_transform.m_children.ToArray()) Walk(t.m_go, visit);
		}

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Walk(go, all.Add);
				if (messages && !go.m_asset)
				{
					foreach (var g in all) foreach (var c in g.m_comps.ToArray())
						if (c is MonoBehaviour mb && mb.m_onEnabled && !mb.m_destroyed) { mb.m_onEnabled = false; Send(mb, "OnDisable", null, false); }
					foreach (var g in all) foreach (var c in g.m_comps.ToArray())
						if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Send(mb, "OnDestroy", null, false);
				}
				go.m_transform.m_parent?.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				foreach (var g in all) MarkDestroyed(g);
				s_objects.RemoveAll(g => g.m_destroyed);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component comp)
			{
				if (messages && comp is MonoBehaviour mb && !mb.m_asset)
				{
					if (mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable", null, false); }
					if (mb.m_awoken) Send(mb, "OnDestroy", null, false);
				}
				comp.m_go?.m_comps.Remove(comp);
				MarkComponentDestroyed(comp);
			}
			else obj.m_destroyed = true;
		}

		static void MarkDestroyed(GameObject g)
		{
			g.m_destroyed = true;
			foreach (var c in g.m_comps) MarkComponentDestroyed(c);
		}

		static void MarkComponentDestroyed(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				mb.m_onEnabled = false;
				StopCoroutines(co => co.m_owner == mb);
			}
		}

		// ---------- finding ----------
		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			var list = new List<Object>();
			foreach (var g in s_objects)
			{
				if (g.m_destroyed || !includeInactive && !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) list.Add(g);
				foreach (var c in g.m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		internal static List<T> Collect<T>(GameObject go, bool children, bool includeInactive, bool all, Type type = null)
		{
			type ??= typeof(T);
			var list = new List<T>();
			void Visit(GameObject g)
			{
				if (!all && list.Count > 0) return;
				if (children && !includeInactive && !g.activeInHierarchy) return;
				foreach (var c in g.m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add((T)(object)c);
				if (children) foreach (var t in g.m_transform.m_children) Visit(t.m_go);
			}
			Visit(go);
			return list;
		}

		// ---------- Instantiate ----------
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_go;
			if (src == null) { var copy = original.CloneShallow(); copy.m_name = original.m_name + "(Clone)"; return copy; }
			bool asset = s_assetDepth > 0;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var created = new List<GameObject>();
			var pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(src, null, map, created, pairs, asset);
			root.m_name = src.m_name + "(Clone)";
			root.m_transform.m_lp = pos ?? src.m_transform.position;
			root.m_transform.m_lr = rot ?? src.m_transform.rotation;
			foreach (var (s, d) in pairs)
			{
				CopyFields(s, d, s.GetType(), map);
				if (s is Behaviour sb) ((Behaviour)d).m_enabled = sb.m_enabled;
			}
			if (!asset) { s_objects.AddRange(created); Sync(root); }
			return original is Component oc ? (Object)map[oc] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> created, List<(Component, Component)> pairs, bool asset)
		{
			var g = new GameObject(src.m_name, asset, false) { layer = src.layer, tag = src.tag };
			g.m_activeSelf = src.m_activeSelf;
			created.Add(g);
			map[src] = g; map[src.m_transform] = g.m_transform;
			Transform st = src.m_transform, dt = g.m_transform;
			dt.m_lp = st.m_lp; dt.m_lr = st.m_lr; dt.m_ls = st.m_ls;
			if (parent != null) { dt.m_parent = parent; parent.m_children.Add(dt); }
			foreach (var c in src.m_comps)
			{
				if (c is Transform || c.m_destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in st.m_children) CloneTree(child.m_go, dt, map, created, pairs, asset);
			return g;
		}

		static bool IsEngineBase(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every field not marked NonSerialized is copied, private ones without
					// SerializeField included, unlike Unity, which copies only public or
					// [SerializeField] fields.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map));
				}
		}

		/// <summary>
		/// Dictionaries, hash sets and delegates are copied as well, which Unity's serializer
		/// skips; a single-target delegate whose target was cloned is rebound to that copy, and an
		/// object reached twice stays one shared copy, where Unity's serializer gives each field
		/// its own instance.
		/// </summary>
		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Delegate d)
				return d.GetInvocationList().Length == 1 && d.Target != null && map.TryGetValue(d.Target, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
			Type t = v.GetType();
			if (v is Array arr)
			{
				var copy = (Array)arr.Clone();
				map[v] = copy;
				if (!t.GetElementType().IsValueType) for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(arr.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (var e in (IList)v) copy.Add(CloneValue(e, map));
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && v is IDictionary dict)
			{
				var copy = (IDictionary)Activator.CreateInstance(t, t.GetProperty("Comparer").GetValue(v));
				map[v] = copy;
				foreach (DictionaryEntry e in dict) copy[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>))
			{
				var copy = Activator.CreateInstance(t, t.GetProperty("Comparer").GetValue(v));
				map[v] = copy;
				var add = t.GetMethod("Add");
				foreach (var e in (IEnumerable)v) add.Invoke(copy, new[] { CloneValue(e, map) });
				return copy;
			}
			if (IsSerializableClass(t))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[v] = copy;
				CopyFields(v, copy, t, map);
				return copy;
			}
			return v;
		}

		static readonly Dictionary<Type, bool> s_serializable = new Dictionary<Type, bool>();
		/// <summary>Classes Unity would serialize by value: [Serializable] ones, or ones with [SerializeField] fields, outside the BCL.</summary>
		static bool IsSerializableClass(Type t)
		{
			if (s_serializable.TryGetValue(t, out bool yes)) return yes;
			yes = t.IsClass && t.Assembly != typeof(object).Assembly && !t.FullName.StartsWith("System.")
				&& ((t.Attributes & TypeAttributes.Serializable) != 0
					|| Array.Exists(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), f => f.IsDefined(typeof(SerializeField), true)));
			return s_serializable[t] = yes;
		}

		// ---------- levels ----------
		internal static void LoadLevel(string name)
		{
			if (!s_scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			if (s_inFrame) s_pendingLevel = name; else LoadLevelNow(name);
		}

		static void LoadLevelNow(string name)
		{
			foreach (var g in RootObjects()) if (!g.m_dontDestroy && !g.m_destroyed) DestroyNow(g, true);
			s_pendingDestroy.RemoveAll(o => o.m_destroyed); s_delayedDestroy.RemoveAll(d => d.obj.m_destroyed);
			Application.s_loadedLevelName = name;
			Application.s_loadedLevel = s_sceneOrder.IndexOf(name);
			Time.s_levelLoadTime = Time.time;
			// The scene is built by the Action given to RegisterScene, not read from a scene file
			// as in Unity.
			s_scenes[name]();
			foreach (var mb in LiveBehaviours()) if (!mb.m_destroyed) Send(mb, "OnLevelWasLoaded", Application.s_loadedLevel, true);
		}

		// ---------- mouse ----------
		static GameObject s_mouseTarget;
		/// <summary>
		/// Only OnMouseDown on the click frame, then OnMouseUp and OnMouseUpAsButton on the next
		/// frame, are sent; OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDrag never are,
		/// unlike Unity.
		/// </summary>
		static void SendMouseEvents()
		{
			if (Input.s_mouseUp && s_mouseTarget != null)
			{
				var target = s_mouseTarget; s_mouseTarget = null;
				SendToObject(target, "OnMouseUp", null);
				SendToObject(target, "OnMouseUpAsButton", null);
			}
			if (!Input.s_mouseDown) return;
			Camera cam = Camera.main;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.s_mousePos), out RaycastHit hit, cam.farClipPlane, Physics.AllLayers))
			{
				s_mouseTarget = hit.collider.gameObject;
				SendToObject(s_mouseTarget, "OnMouseDown", null);
			}
		}

		// ---------- triggers ----------
		static void CheckTriggers()
		{
			// Two colliders overlap when their centers lie within the sum of their sphere radii; a
			// pair needs one trigger and no Rigidbody, unlike Unity, which needs a Rigidbody on
			// one side, and OnTriggerStay is never sent.
			var colliders = FindAll(typeof(Collider), false).ConvertAll(o => (Collider)o).FindAll(c => c.enabled);
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
			{
				if (!a.isTrigger) continue;
				foreach (var b in colliders)
				{
					if (a == b || a.m_go == b.m_go) continue;
					var key = b.isTrigger && b.m_id < a.m_id ? (b, a) : (a, b);
					if (now.Contains(key)) continue;
					if (Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.WorldRadius + b.WorldRadius) now.Add(key);
				}
			}
			foreach (var p in now)
				if (!s_triggerPairs.Contains(p)) { SendToObject(p.Item1.m_go, "OnTriggerEnter", p.Item2); SendToObject(p.Item2.m_go, "OnTriggerEnter", p.Item1); }
			foreach (var p in s_triggerPairs)
				if (!now.Contains(p) && !p.Item1.m_destroyed && !p.Item2.m_destroyed && p.Item1.enabled && p.Item2.enabled && p.Item1.m_go.activeInHierarchy && p.Item2.m_go.activeInHierarchy)
				{ SendToObject(p.Item1.m_go, "OnTriggerExit", p.Item2); SendToObject(p.Item2.m_go, "OnTriggerExit", p.Item1); }
			s_triggerPairs = now;
		}
	}
}
