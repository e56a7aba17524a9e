// Stand-in for NGUI 3.x: UIProgressBar (value 0..1 with onChange), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01( value );
			if ( mValue == v ) return;
			mValue = v;
			UIProgressBar prev = current;
			current = this;
			try { EventDelegate.Execute( onChange ); }
			finally { current = prev; }
		}
	}
}
