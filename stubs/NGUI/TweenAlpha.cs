// Stand-in for NGUI 3.x: TweenAlpha (tweens the alpha of the widget or panel on its object), written for this project.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	[SerializeField] float mAlpha = 1f;

	// the UIWidget or UIPanel on the same object; without one, the tween keeps the value itself
	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : mAlpha; }
		set { UIRect r = GetComponent<UIRect>(); if ( r != null ) r.alpha = value; mAlpha = value; }
	}

	protected override void OnUpdate( float factor, bool isFinished ) { value = Mathf.Lerp( from, to, factor ); }

	public static TweenAlpha Begin( GameObject go, float duration, float alpha )
	{
		TweenAlpha comp = Begin<TweenAlpha>( go, duration );
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}
