// Stand-in for NGUI 3.x: UIButton (isEnabled; a tap runs onClick), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] protected bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	public virtual void OnClick()
	{
		if ( current != null || !isEnabled ) return;
		current = this;
		try { EventDelegate.Execute( onClick ); }
		finally { current = null; }
	}
}
