// Stand-in for NGUI 3.x: UIToggledObjects (objects shown and hidden with the toggle on the same object), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	// UIToggle calls this whenever its value changes
	public void Apply( bool state )
	{
		if ( !enabled ) return;
		foreach ( GameObject go in activate ) NGUITools.SetActive( go, state );
		foreach ( GameObject go in deactivate ) NGUITools.SetActive( go, !state );
	}
}
