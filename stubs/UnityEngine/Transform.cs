// Stand-in for Unity 4's UnityEngine: Transform (hierarchy, local and world position/rotation/scale), written for this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_lp, m_ls = Vector3.one;
		internal Quaternion m_lr = Quaternion.identity;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		/// <summary>
		/// Enumerates a copy of the child list, so reparenting during a foreach does not change
		/// what it visits. Unity's enumerator reads the children live by index.
		/// </summary>
		public IEnumerator GetEnumerator() => new List<Transform>(m_children).GetEnumerator();

		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_parent)) return;
			for (Transform t = p; t != null; t = t.m_parent)
				if (t == this) { Debug.LogError("SetParent: a transform can't be its own ancestor"); return; }
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			m_parent?.m_children.Remove(this);
			m_parent = p;
			p?.m_children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_ls = new Vector3(D(ws.x, ps.x), D(ws.y, ps.y), D(ws.z, ps.z));
			}
			Engine.Sync(m_go);
		}
		static float D(float a, float b) => b == 0f ? a : a / b;

		public int childCount => m_children.Count;
		public Transform GetChild(int i) => m_children[i];
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.m_children) if (c.m_go.m_name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public Vector3 localPosition { get => m_lp; set => m_lp = value; }
		public Quaternion localRotation { get => m_lr; set => m_lr = value; }
		public Vector3 localScale { get => m_ls; set => m_ls = value; }
		public Vector3 localEulerAngles { get => m_lr.eulerAngles; set => m_lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => m_parent == null ? m_lp : m_parent.TransformPoint(m_lp);
			set => m_lp = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_parent == null ? m_lr : m_parent.rotation * m_lr;
			set => m_lr = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Multiplies scales axis by axis and ignores rotation. Unity derives lossyScale from the
		/// world matrix, so under a rotated parent with non-uniform scale the two differ.
		/// </summary>
		public Vector3 lossyScale => m_parent == null ? m_ls : Vector3.Scale(m_parent.lossyScale, m_ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_lp + m_lr * Vector3.Scale(m_ls, p);
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_lr) * (inParent - m_lp);
			return new Vector3(D(v.x, m_ls.x), D(v.y, m_ls.y), D(v.z, m_ls.z));
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
