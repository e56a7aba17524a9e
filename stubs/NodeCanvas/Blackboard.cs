// Stand-in for NodeCanvas v1: Blackboard (named values shared by a graph's tasks), written for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas
{
	public class Blackboard : MonoBehaviour
	{
		Dictionary<string, object> m_data = new Dictionary<string, object>();

		public void SetDataValue( string name, object value ) { m_data[name] = value; }

		/// A missing key, a null or a destroyed Object gives default(T); numbers convert between types.
		public T GetDataValue<T>( string name )
		{
			object value;
			if( !m_data.TryGetValue( name, out value ) || value == null )
				return default(T);
			if( value is UnityEngine.Object && (UnityEngine.Object)value == null )
				return default(T);
			if( value is T )
				return (T)value;
			if( value is IConvertible && typeof(IConvertible).IsAssignableFrom( typeof(T) ) )
				return (T)Convert.ChangeType( value, typeof(T) );
			return default(T);
		}
	}
}
