// Stand-in for Unity 4's UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour (object model, messages, coroutines), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		static int s_nextId;
		internal string m_name = "";
		internal bool m_destroyed, m_asset;
		internal int m_id = ++s_nextId;

		public virtual string name { get => m_name; set => m_name = value; }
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
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsNull(go)) go.transform.root.gameObject.m_dontDestroy = true;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.FindAll(type, false)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray();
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
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
		/// in the tag manager.
		/// </summary>
		public string tag { get => m_tag; set => m_tag = value; }
		public bool activeSelf => m_activeSelf;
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
		public T[] GetComponents<T>() => Engine.Collect<T>(this, false, false, true).ToArray();
		public T GetComponentInChildren<T>()
		{
			var l = Engine.Collect<T>(this, true, false, false);
			return l.Count > 0 ? l[0] : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Collect<T>(this, true, includeInactive, true).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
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

		public T GetComponent<T>() => m_go.GetComponent<T>();
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);

		public Collider collider => m_go.collider;
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set { if (m_enabled == value) return; m_enabled = value; if (this is MonoBehaviour mb) Engine.SyncBehaviour(mb); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_onEnabled, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => c.m_owner == this);
	}

	/// <summary>
	/// This class has no members here, whereas Unity's ScriptableObject offers
	/// ScriptableObject.CreateInstance.
	/// </summary>
	public class ScriptableObject : Object
	{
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
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done, m_eof, m_fixed;
		internal float m_waitUntil = float.NegativeInfinity;
		internal int m_resumeFrame;
		internal Coroutine m_waitFor;
		internal Coroutine() { }
	}
}
