// Stand-in for Unity 4's UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour (object model, messages, coroutines), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		static int s_nextId;
		internal string m_name = "";
		internal bool m_destroyed, m_asset;
		internal int m_id = ++s_nextId;
		public HideFlags hideFlags;

		public virtual string name { get => m_name; set => m_name = value; }
		public int GetInstanceID() => m_id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool IsNull(Object o) => (object)o == null || o.m_destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && IsNull(this);
		public override int GetHashCode() => m_id;

		internal Object CloneShallow() { var c = (Object)MemberwiseClone(); c.m_id = ++s_nextId; c.m_destroyed = false; c.m_asset = false; return c; }

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj, true); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
		public static void DestroyObject(Object obj, float t = 0f) => Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsNull(go)) go.transform.root.gameObject.m_dontDestroy = true;
		}
		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.FindAll(type, false)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray();
		public static Object[] FindObjectsOfType(Type type) => Engine.FindAll(type, false).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_comps = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true, m_dontDestroy;
		string m_tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Engine.s_assetDepth > 0, true) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset, bool register)
		{
			m_name = name; m_asset = asset;
			m_transform = new Transform();
			Attach(m_transform);
			if (register && !asset) Engine.s_objects.Add(this);
		}
		internal void Attach(Component c) { c.m_go = this; c.m_asset = m_asset; m_comps.Add(c); }

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public string tag { get => m_tag; set => m_tag = value; }
		public bool CompareTag(string t) => m_tag == t;
		public bool activeSelf => m_activeSelf;
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.m_go.m_activeSelf) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (m_destroyed || m_activeSelf == value) return;
			m_activeSelf = value;
			Engine.Sync(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in m_transform) t.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: can't add script behaviour '" + className + "'; the class cannot be found."); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type type)
		{
			if (m_destroyed) return null;
			if (type == typeof(Transform)) return m_transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.SyncComponent(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in m_comps) if (!c.m_destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() => Engine.Collect<T>(this, false, false, true).ToArray();
		public Component[] GetComponents(Type type) => Engine.Collect<Component>(this, false, false, true, type).ToArray();
		public T GetComponentInChildren<T>()
		{
			var l = Engine.Collect<T>(this, true, false, false);
			return l.Count > 0 ? l[0] : default;
		}
		public Component GetComponentInChildren(Type type)
		{
			var l = Engine.Collect<Component>(this, true, false, false, type);
			return l.Count > 0 ? l[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Collect<T>(this, true, includeInactive, true).ToArray();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Engine.Collect<Component>(this, true, includeInactive, true, type).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				var c = t.m_go.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = m_transform; t != null; t = t.m_parent) any |= Engine.SendToObject(t.m_go, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			var all = new List<GameObject>();
			Engine.Walk(this, g => { if (g == this || g.activeInHierarchy) all.Add(g); });
			foreach (var g in all) any |= Engine.SendToObject(g, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		public static GameObject Find(string name) => Engine.FindGameObject(name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var g in Engine.s_objects) if (!g.m_destroyed && g.m_tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.s_objects.FindAll(g => !g.m_destroyed && g.m_tag == tag && g.activeInHierarchy).ToArray();
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule) go.AddComponent<CapsuleCollider>();
			else go.AddComponent<BoxCollider>();
			return go;
		}

		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Light light => GetComponent<Light>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Component : Object
	{
		internal GameObject m_go;
		internal bool m_awoken;
		internal virtual void EngineAwake() { }
		public GameObject gameObject => m_go;
		public Transform transform => m_go?.m_transform;
		public override string name { get => m_go?.name; set { if (m_go != null) m_go.name = value; } }
		public string tag { get => m_go.tag; set => m_go.tag = value; }
		public bool CompareTag(string t) => m_go.tag == t;

		public T GetComponent<T>() => m_go.GetComponent<T>();
		public Component GetComponent(Type type) => m_go.GetComponent(type);
		public Component GetComponent(string type) => m_go.GetComponent(type);
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public Component[] GetComponents(Type type) => m_go.GetComponents(type);
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type type) => m_go.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_go.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();

		public void SendMessage(string methodName) => m_go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_go.SendMessage(methodName, value, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.SendMessageUpwards(methodName, value, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.BroadcastMessage(methodName, parameter, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => m_go.BroadcastMessage(methodName, options);

		public Camera camera => m_go.camera;
		public Animation animation => m_go.animation;
		public Collider collider => m_go.collider;
		public Renderer renderer => m_go.renderer;
		public AudioSource audio => m_go.audio;
		public Rigidbody rigidbody => m_go.rigidbody;
		public Light light => m_go.light;
		public ParticleSystem particleSystem => m_go.particleSystem;
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set { if (m_enabled == value) return; m_enabled = value; if (this is MonoBehaviour mb) Engine.SyncBehaviour(mb); }
		}
		public bool isActiveAndEnabled => m_enabled && m_go != null && m_go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_onEnabled, m_started;
		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMessage(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return Engine.DoneCoroutine(this); }
			var e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			return e == null ? Engine.DoneCoroutine(this) : Engine.StartCoroutine(this, e, methodName);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.m_owner == this && c.m_root == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(c => c == routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.m_owner == this && c.m_method == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => c.m_owner == this);

		public void Invoke(string methodName, float time) => Engine.s_invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1f });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.s_invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => Engine.s_invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => Engine.s_invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		public bool IsInvoking() => Engine.s_invokes.Exists(i => i.owner == (object)this);
		public bool IsInvoking(string methodName) => Engine.s_invokes.Exists(i => i.owner == (object)this && i.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal string m_method;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done, m_eof, m_fixed;
		internal float m_waitUntil = float.NegativeInfinity;
		internal int m_resumeFrame;
		internal Coroutine m_waitFor;
		internal Coroutine() { }
	}
}
