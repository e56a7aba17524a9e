// Stand-in for iTween: move/scale/shake/punch tweens from a Hashtable, run over frames by a component on the target, written for this project.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public string type;
	public Hashtable args;
	public float time = 1f;
	public float delay = 0f;
	public bool isLocal = false;
	public string easeType = "easeOutExpo";
	public bool ignoreTimeScale = false;

	Vector3 mFrom;
	Vector3 mTo;
	float mElapsed;
	bool mRunning;
	bool mDone;
	/// <summary>
	/// Shake offsets come from this fixed-seed generator, so they repeat from run to run, whereas
	/// iTween uses Unity's Random.
	/// </summary>
	static System.Random s_random = new System.Random( 1 );

	public static Hashtable Hash( params object[] args )
	{
		Hashtable h = new Hashtable();
		// An odd argument count silently drops the last key here, whereas iTween's Hash logs an
		// error and returns null.
		for ( int i = 0; i + 1 < args.Length; i += 2 ) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo( GameObject target, Hashtable args ) { Launch( target, args, "move" ); }
	public static void ScaleTo( GameObject target, Hashtable args ) { Launch( target, args, "scale" ); }
	public static void ShakePosition( GameObject target, Hashtable args ) { Launch( target, args, "shake" ); }
	public static void PunchScale( GameObject target, Hashtable args ) { Launch( target, args, "punch" ); }
	public static void PunchScale( GameObject target, Vector3 amount, float time ) { PunchScale( target, Hash( "amount", amount, "time", time ) ); }

	// the From tweens put the object at the given value at once, then tween it back to where it was
	public static void MoveFrom( GameObject target, Hashtable args )
	{
		if ( target == null ) return;
		args = Clean( args );
		bool local = GetBool( args, "islocal" );
		Vector3 cur = GetPos( target.transform, local );
		SetPos( target.transform, Resolve( args, "position", cur, local, false ), local );
		ToAbsolute( args, "position", cur );
		Launch( target, args, "move" );
	}

	public static void ScaleFrom( GameObject target, Hashtable args )
	{
		if ( target == null ) return;
		args = Clean( args );
		Vector3 cur = target.transform.localScale;
		target.transform.localScale = Resolve( args, "scale", cur, true, true );
		ToAbsolute( args, "scale", cur );
		Launch( target, args, "scale" );
	}

	public static void Stop( GameObject target, string type )
	{
		if ( target == null ) return;
		foreach ( iTween it in target.GetComponents<iTween>() ) if ( !it.mDone && it.type == type ) it.Kill();
	}

	// a newer tween of the same kind replaces the one running on the object
	static void Launch( GameObject target, Hashtable args, string type )
	{
		if ( target == null ) return;
		args = Clean( args );
		Stop( target, type );
		iTween it = target.AddComponent<iTween>();
		it.type = type;
		it.args = args;
		// Only time, delay, easetype, islocal and ignoretimescale are read here. iTween's speed,
		// looptype and onupdate keys have no effect in this stub.
		if ( args.ContainsKey( "time" ) ) it.time = ToFloat( args["time"] );
		if ( args.ContainsKey( "delay" ) ) it.delay = ToFloat( args["delay"] );
		if ( args.ContainsKey( "easetype" ) ) it.easeType = args["easetype"].ToString();
		it.isLocal = GetBool( args, "islocal" );
		it.ignoreTimeScale = GetBool( args, "ignoretimescale" );
	}

	void Kill()
	{
		mDone = true;
		Destroy( this );
	}

	protected virtual void Update()
	{
		if ( mDone ) return;
		mElapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if ( mElapsed < delay ) return;
		if ( !mRunning )
		{
			mRunning = true;
			TweenStart();
			Callback( "onstart" );
			if ( mDone ) return;
		}
		float t = time > 0f ? Mathf.Clamp01( ( mElapsed - delay ) / time ) : 1f;
		Apply( t );
		if ( t >= 1f )
		{
			mDone = true;
			Callback( "oncomplete" );
			Destroy( this );
		}
	}

	void TweenStart()
	{
		switch ( type )
		{
		case "move": mFrom = GetPos( transform, isLocal ); mTo = Resolve( args, "position", mFrom, isLocal, false ); break;
		case "scale": mFrom = transform.localScale; mTo = Resolve( args, "scale", mFrom, true, true ); break;
		case "shake": mFrom = GetPos( transform, isLocal ); mTo = Amount( args ); break;
		case "punch": mFrom = transform.localScale; mTo = Amount( args ); break;
		}
	}

	void Apply( float t )
	{
		switch ( type )
		{
		case "move": SetPos( transform, mFrom + ( mTo - mFrom ) * Ease( easeType, t ), isLocal ); break;
		case "scale": transform.localScale = mFrom + ( mTo - mFrom ) * Ease( easeType, t ); break;
		case "shake":
			Vector3 shake = t < 1f ? new Vector3( Rand() * mTo.x, Rand() * mTo.y, Rand() * mTo.z ) * ( 1f - t ) : Vector3.zero;
			SetPos( transform, mFrom + shake, isLocal );
			break;
		case "punch":
			transform.localScale = mFrom + mTo * ( Mathf.Sin( t * Mathf.PI * 3f ) * ( 1f - t ) );
			break;
		}
	}

	static float Rand() { return (float)( s_random.NextDouble() * 2.0 - 1.0 ); }

	// onstart / oncomplete go by SendMessage to their target (default: the tweened object)
	void Callback( string key )
	{
		string method = args[key] as string;
		if ( string.IsNullOrEmpty( method ) ) return;
		GameObject target = args[key + "target"] as GameObject;
		if ( ReferenceEquals( target, null ) ) target = gameObject;
		if ( target == null ) return;
		target.SendMessage( method, args[key + "params"], SendMessageOptions.DontRequireReceiver );
	}

	// ease curves by iTween's names; an unknown name runs linear
	public static float Ease( string name, float t )
	{
		string n = ( name ?? "" ).ToLowerInvariant();
		if ( n == "spring" ) return 1f - Mathf.Cos( t * Mathf.PI * 2.5f ) * ( 1f - t ) * ( 1f - t );
		int mode;
		if ( n.StartsWith( "easeinout" ) ) { mode = 2; n = n.Substring( 9 ); }
		else if ( n.StartsWith( "easein" ) ) { mode = 0; n = n.Substring( 6 ); }
		else if ( n.StartsWith( "easeout" ) ) { mode = 1; n = n.Substring( 7 ); }
		else return t;
		Func<float, float> ein;
		// iTween's circ, bounce and elastic families are not known here, so those names fall
		// through to the default.
		switch ( n )
		{
		case "quad": ein = x => x * x; break;
		case "cubic": ein = x => x * x * x; break;
		case "quart": ein = x => x * x * x * x; break;
		case "quint": ein = x => x * x * x * x * x; break;
		case "sine": ein = x => 1f - Mathf.Cos( x * Mathf.PI * 0.5f ); break;
		case "expo": ein = x => x <= 0f ? 0f : Mathf.Pow( 2f, 10f * ( x - 1f ) ); break;
		case "back": ein = x => x * x * ( 2.70158f * x - 1.70158f ); break;
		default: return t;
		}
		if ( mode == 0 ) return ein( t );
		if ( mode == 1 ) return 1f - ein( 1f - t );
		return t < 0.5f ? 0.5f * ein( 2f * t ) : 1f - 0.5f * ein( 2f - 2f * t );
	}

	static Hashtable Clean( Hashtable args )
	{
		Hashtable h = new Hashtable();
		if ( args != null ) foreach ( DictionaryEntry e in args ) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return h;
	}

	static bool GetBool( Hashtable args, string key ) { return args.ContainsKey( key ) && Convert.ToBoolean( args[key] ); }

	static float ToFloat( object o ) { return Convert.ToSingle( o ); }

	static Vector3 GetPos( Transform t, bool local ) { return local ? t.localPosition : t.position; }

	static void SetPos( Transform t, Vector3 v, bool local )
	{
		if ( local ) t.localPosition = v; else t.position = v;
	}

	// the value named by key (a Vector3 or a Transform), else cur with any of x/y/z replaced
	static Vector3 Resolve( Hashtable args, string key, Vector3 cur, bool local, bool scale )
	{
		object v = args[key];
		if ( v is Vector3 ) return (Vector3)v;
		Transform t = v as Transform;
		if ( t != null ) return scale ? t.localScale : GetPos( t, local );
		if ( args.ContainsKey( "x" ) ) cur.x = ToFloat( args["x"] );
		if ( args.ContainsKey( "y" ) ) cur.y = ToFloat( args["y"] );
		if ( args.ContainsKey( "z" ) ) cur.z = ToFloat( args["z"] );
		return cur;
	}

	static void ToAbsolute( Hashtable args, string key, Vector3 v )
	{
		args[key] = v;
		args.Remove( "x" );
		args.Remove( "y" );
		args.Remove( "z" );
	}

	static Vector3 Amount( Hashtable args )
	{
		object v = args["amount"];
		if ( v is Vector3 ) return (Vector3)v;
		return Resolve( args, "", Vector3.zero, false, false );
	}
}
