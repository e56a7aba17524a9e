// Stand-in for NodeCanvas v1: the method call behind the script-control tasks, written for this project.
using System;
using System.Reflection;
using UnityEngine;

namespace NodeCanvas
{
	internal static class ScriptCall
	{
		/// Calls methodName(args) on the component of `go` whose class is named scriptName; false when
		/// there is no such component or method.
		public static bool Call( GameObject go, string scriptName, string methodName, object[] args, out object result )
		{
			result = null;
			object[] given = args ?? new object[0];
			foreach( Component c in go.GetComponents<Component>() )
			{
				if( c == null || ( c.GetType().Name != scriptName && c.GetType().FullName != scriptName ) )
					continue;
				for( Type t = c.GetType(); t != null; t = t.BaseType )
				{
					foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					{
						object[] call;
						if( m.Name != methodName || !Fit( m.GetParameters(), given, out call ) )
							continue;
						result = m.Invoke( c, call );
						return true;
					}
				}
				Debug.LogError( "ScriptCall: " + scriptName + " has no method " + methodName + " taking " + given.Length + " arguments" );
				return false;
			}
			Debug.LogError( "ScriptCall: '" + go.name + "' has no component " + scriptName );
			return false;
		}

		static bool Fit( ParameterInfo[] ps, object[] given, out object[] call )
		{
			call = null;
			if( given.Length > ps.Length )
				return false;
			object[] res = new object[ps.Length];
			for( int i = 0; i < ps.Length; i++ )
			{
				Type pt = ps[i].ParameterType;
				if( i >= given.Length )
				{
					if( !ps[i].IsOptional ) return false;
					res[i] = ps[i].DefaultValue;
				}
				else if( given[i] == null )
				{
					if( pt.IsValueType && Nullable.GetUnderlyingType( pt ) == null ) return false;
				}
				else if( pt.IsInstanceOfType( given[i] ) )
					res[i] = given[i];
				else if( ( pt.IsPrimitive || pt.IsEnum ) && given[i] is IConvertible )
					res[i] = pt.IsEnum ? Enum.ToObject( pt, given[i] ) : Convert.ChangeType( given[i], pt );
				else
					return false;
			}
			call = res;
			return true;
		}
	}
}
