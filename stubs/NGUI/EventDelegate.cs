// Stand-in for NGUI 3.x: EventDelegate (a callback, or a target's method by name with parameters; lists of them), written for this project.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// This stub's Parameter only holds a value set directly, while NGUI's Parameter can also read
	/// its value from a named field or property of an object.
	/// </summary>
	[Serializable]
	public class Parameter
	{
		public object value;
		public Type expectedType = typeof( void );

		public Parameter( Type type ) { expectedType = type; }
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters = new Parameter[0];
	public bool oneShot = false;
	Callback mCallback;
	MethodInfo mMethod;

	public EventDelegate() { }
	public EventDelegate( Callback call ) { mCallback = call; }
	public EventDelegate( MonoBehaviour target, string methodName ) { mTarget = target; mMethodName = methodName; Rebuild(); }

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; Rebuild(); } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; Rebuild(); } }
	public Parameter[] parameters { get { return mParameters; } }

	// parameters follow the reflected method's signature once target and methodName are both set
	void Rebuild()
	{
		mCallback = null;
		mMethod = null;
		mParameters = new Parameter[0];
		if ( ReferenceEquals( mTarget, null ) || string.IsNullOrEmpty( mMethodName ) ) return;
		for ( Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType )
		{
			foreach ( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
			{
				if ( m.Name == mMethodName ) { mMethod = m; break; }
			}
		}
		if ( mMethod == null ) return;
		ParameterInfo[] pis = mMethod.GetParameters();
		mParameters = new Parameter[pis.Length];
		for ( int i = 0; i < pis.Length; ++i ) mParameters[i] = new Parameter( pis[i].ParameterType );
	}

	public bool Execute()
	{
		if ( mCallback != null )
		{
			UnityEngine.Object o = mCallback.Target as UnityEngine.Object;
			if ( !ReferenceEquals( o, null ) && !o ) return false;
			mCallback();
			return true;
		}
		if ( mTarget == null || string.IsNullOrEmpty( mMethodName ) ) return false;
		if ( mMethod == null )
		{
			Debug.LogError( "EventDelegate: no method " + mTarget.GetType().Name + "." + mMethodName );
			return false;
		}
		object[] args = new object[mParameters.Length];
		for ( int i = 0; i < args.Length; ++i ) args[i] = mParameters[i] != null ? mParameters[i].value : null;
		try { mMethod.Invoke( mTarget, args ); }
		catch ( TargetInvocationException e ) { ExceptionDispatchInfo.Capture( e.InnerException ).Throw(); }
		return true;
	}

	bool Same( EventDelegate other )
	{
		if ( ReferenceEquals( this, other ) ) return true;
		if ( other == null ) return false;
		if ( mCallback != null || other.mCallback != null ) return mCallback != null && mCallback.Equals( other.mCallback );
		if ( !ReferenceEquals( mTarget, other.mTarget ) || mMethodName != other.mMethodName ) return false;
		if ( mParameters.Length != other.mParameters.Length ) return false;
		for ( int i = 0; i < mParameters.Length; ++i )
		{
			if ( !Equals( mParameters[i].value, other.mParameters[i].value ) ) return false;
		}
		return true;
	}

	public override string ToString()
	{
		if ( mCallback != null ) return mCallback.Method.DeclaringType.Name + "/" + mCallback.Method.Name;
		return ( ReferenceEquals( mTarget, null ) ? "null" : mTarget.GetType().Name ) + "/" + mMethodName;
	}

	// runs every delegate in order; one-shot ones are removed, ones removed by an earlier callback are skipped
	public static void Execute( List<EventDelegate> list )
	{
		if ( list == null ) return;
		foreach ( EventDelegate del in list.ToArray() )
		{
			if ( del == null || !list.Contains( del ) ) continue;
			del.Execute();
			if ( del.oneShot ) list.Remove( del );
		}
	}

	public static EventDelegate Add( List<EventDelegate> list, Callback callback ) { return Add( list, callback, false ); }

	public static EventDelegate Add( List<EventDelegate> list, Callback callback, bool oneShot )
	{
		return Add( list, new EventDelegate( callback ), oneShot );
	}

	public static EventDelegate Add( List<EventDelegate> list, EventDelegate ev ) { return Add( list, ev, ev.oneShot ); }

	/// <summary>
	/// Here ev itself is stored and its oneShot flag is overwritten, and ev is returned. NGUI
	/// instead adds a fresh copy that points at the same target and method, with the parameters
	/// copied.
	/// </summary>
	public static EventDelegate Add( List<EventDelegate> list, EventDelegate ev, bool oneShot )
	{
		if ( list == null || ev == null ) return null;
		foreach ( EventDelegate del in list )
		{
			if ( del != null && del.Same( ev ) ) return del;
		}
		ev.oneShot = oneShot;
		list.Add( ev );
		return ev;
	}

	public static EventDelegate Set( List<EventDelegate> list, Callback callback )
	{
		if ( list == null ) return null;
		list.Clear();
		return Add( list, callback );
	}

	public static void Set( List<EventDelegate> list, EventDelegate ev )
	{
		if ( list == null ) return;
		list.Clear();
		Add( list, ev );
	}
}
