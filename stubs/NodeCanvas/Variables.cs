// Stand-in for NodeCanvas v1: BB variables (a task's value, or a blackboard key when bound), written for this project.
using System;
using UnityEngine;

namespace NodeCanvas.Variables
{
	[Serializable]
	public abstract class BBVariable
	{
		/// When set, `value` reads and writes this key on the running owner's blackboard.
		public string blackboardKey;
		public bool blackboardOnly;

		[NonSerialized] internal Task task;
		[NonSerialized] internal Blackboard bb;

		public bool isBound { get { return !string.IsNullOrEmpty( blackboardKey ); } }
		public abstract object objectValue { get; }

		internal BBVariable Copy() { return (BBVariable)MemberwiseClone(); }

		public override string ToString()
		{
			if( isBound )
				return "$" + blackboardKey;
			object v = objectValue;
			return v == null || ( v is UnityEngine.Object && (UnityEngine.Object)v == null ) ? "null" : v.ToString();
		}
	}

	[Serializable]
	public abstract class BBVariable<T> : BBVariable
	{
		[SerializeField] T m_value;

		public T value
		{
			get { return isBound && bb != null ? bb.GetDataValue<T>( blackboardKey ) : m_value; }
			set { if( isBound && bb != null ) bb.SetDataValue( blackboardKey, value ); else m_value = value; }
		}

		public override object objectValue { get { return value; } }
	}

	[Serializable] public class BBFloat : BBVariable<float> { }
	[Serializable] public class BBString : BBVariable<string> { }
	[Serializable] public class BBVector : BBVariable<Vector3> { }
	[Serializable] public class BBGameObject : BBVariable<GameObject> { }
}
