// Stand-in for NGUI 3.x: NGUITools (activation, parent lookup, child creation), written for this project.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive( GameObject go, bool state )
	{
		if ( go != null ) go.SetActive( state );
	}

	// the component on the object itself or the nearest parent that has one
	public static T FindInParents<T>( Transform trans ) where T : Component
	{
		for ( Transform t = trans; t != null; t = t.parent )
		{
			T comp = t.GetComponent<T>();
			if ( comp != null ) return comp;
		}
		return null;
	}
}
