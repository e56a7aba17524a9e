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

	public static T FindInParents<T>( GameObject go ) where T : Component
	{
		return go != null ? FindInParents<T>( go.transform ) : null;
	}

	public static GameObject AddChild( GameObject parent )
	{
		GameObject go = new GameObject();
		Attach( go, parent );
		return go;
	}

	public static GameObject AddChild( GameObject parent, GameObject prefab )
	{
		GameObject go = (GameObject)Object.Instantiate( prefab );
		Attach( go, parent );
		return go;
	}

	static void Attach( GameObject go, GameObject parent )
	{
		if ( parent == null ) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static GameObject GetRoot( GameObject go )
	{
		if ( go == null ) return null;
		Transform t = go.transform;
		while ( t.parent != null ) t = t.parent;
		return t.gameObject;
	}

	public static void Destroy( Object obj )
	{
		if ( obj == null ) return;
		GameObject go = obj as GameObject;
		if ( go != null ) go.transform.parent = null;
		Object.Destroy( obj );
	}
}
