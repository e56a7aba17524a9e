// Stand-in for NGUI 3.x: UITweener (runs a tween over frames, then onFinished), written for this project.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay = 0f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] protected float mFactor = 0f;
	[SerializeField] protected float mAmountPerDelta = 1f;
	[SerializeField] protected bool mStarted = false;
	[SerializeField] protected float mDelayLeft = 0f;

	public float amountPerDelta { get { return duration > 0f ? Mathf.Abs( 1f / duration ) * Mathf.Sign( mAmountPerDelta ) : 1000f * Mathf.Sign( mAmountPerDelta ); } }

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if ( !mStarted )
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if ( mDelayLeft > 0f )
		{
			mDelayLeft -= delta;
			if ( mDelayLeft > 0f ) return;
			delta = -mDelayLeft;
		}

		float apd = amountPerDelta;
		mFactor += apd * delta;
		if ( style == Style.Loop )
		{
			if ( mFactor > 1f ) mFactor -= Mathf.Floor( mFactor );
		}
		else if ( style == Style.PingPong )
		{
			if ( mFactor > 1f ) { mFactor = 1f - ( mFactor - 1f ); mAmountPerDelta = -mAmountPerDelta; }
			else if ( mFactor < 0f ) { mFactor = -mFactor; mAmountPerDelta = -mAmountPerDelta; }
		}

		if ( style == Style.Once && ( apd > 0f ? mFactor >= 1f : mFactor <= 0f ) )
		{
			mFactor = Mathf.Clamp01( mFactor );
			Sample( mFactor, true );
			enabled = false;
			UITweener prev = current;
			current = this;
			try { EventDelegate.Execute( onFinished ); }
			finally { current = prev; }
		}
		else Sample( mFactor, false );
	}

	/// <summary>
	/// Only the named easing is applied. NGUI's Sample also runs the value through the tweener's
	/// animation curve.
	/// </summary>
	public void Sample( float factor, bool isFinished )
	{
		float val = Mathf.Clamp01( factor );
		switch ( method )
		{
		case Method.EaseIn: val = 1f - Mathf.Sin( 0.5f * Mathf.PI * ( 1f - val ) ); break;
		case Method.EaseOut: val = Mathf.Sin( 0.5f * Mathf.PI * val ); break;
		case Method.EaseInOut: val = val - Mathf.Sin( val * 2f * Mathf.PI ) / ( 2f * Mathf.PI ); break;
		case Method.BounceIn: val = 1f - Bounce( 1f - val ); break;
		case Method.BounceOut: val = Bounce( val ); break;
		}
		OnUpdate( val, isFinished );
	}

	static float Bounce( float val )
	{
		if ( val < 0.363636f ) return 7.5685f * val * val;
		if ( val < 0.727272f ) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if ( val < 0.90909f ) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	protected abstract void OnUpdate( float factor, bool isFinished );

	// the tween component on go (added when missing), restarted from the beginning over duration
	public static T Begin<T>( GameObject go, float duration ) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if ( comp == null ) comp = go.AddComponent<T>();
		// A zero or negative duration is not finished at once here. The next Update runs it at
		// 1000 per second. NGUI's Begin samples the end and disables the tween right away.
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = 1f;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
