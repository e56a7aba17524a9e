// Stand-in for NGUI 3.x: UICenterOnChild (picks the centred child and reports it through onCenter), written for this project.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback( GameObject centeredObject );

	public OnCenterCallback onCenter;
	GameObject mCenteredObject;

	// with no scroll view to drag, the list settles on a child as soon as there is one
	protected virtual void Update()
	{
		if ( mCenteredObject == null || mCenteredObject.transform.parent != transform || !mCenteredObject.activeSelf ) Recenter();
	}

	// centres the active child nearest to the grid's origin
	public void Recenter()
	{
		Transform best = null;
		float best_dist = float.MaxValue;
		foreach ( Transform t in transform )
		{
			if ( !t.gameObject.activeSelf ) continue;
			float d = t.localPosition.sqrMagnitude;
			if ( d < best_dist ) { best = t; best_dist = d; }
		}
		if ( best != null ) CenterOn( best );
	}

	public void CenterOn( Transform target )
	{
		if ( target == null ) return;
		mCenteredObject = target.gameObject;
		if ( onCenter != null ) onCenter( mCenteredObject );
	}
}
