// Stand-in for NGUI 3.x: UICamera (the event camera; the project's input switch and Notify), written for this project.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// the project's own patch: while false, taps are refused
	public static bool s_b_input_enable = true;

	// sends funcName to go, as a touch would
	public static void Notify( GameObject go, string funcName, object obj )
	{
		if ( !s_b_input_enable )
		{
			Debug.Log( "UICamera: input is disabled, " + funcName + " refused" );
			return;
		}
		if ( go == null || !go.activeInHierarchy ) return;
		go.SendMessage( funcName, obj, SendMessageOptions.DontRequireReceiver );
	}
}
