// Stand-in for NGUI 3.x: UIToggle (value with onChange, groups, toggled objects; a tap flips it), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public int group = 0;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		set { Set( value ); }
	}

	// turning one toggle of a group on turns the others off; a change made from inside an onChange
	// callback does not run onChange again
	public void Set( bool state )
	{
		if ( mIsActive == state ) return;
		if ( state && group != 0 )
		{
			foreach ( UIToggle t in FindObjectsOfType<UIToggle>() )
			{
				if ( t != this && t.group == group && t.mIsActive ) t.Set( false );
			}
		}
		mIsActive = state;
		UIToggledObjects tobj = GetComponent<UIToggledObjects>();
		if ( tobj != null ) tobj.Apply( state );
		if ( current != null ) return;
		current = this;
		try { EventDelegate.Execute( onChange ); }
		finally { current = null; }
	}

	public virtual void OnClick()
	{
		if ( !enabled ) return;
		if ( mIsActive && group != 0 && !optionCanBeNone ) return;
		value = !value;
	}
}
