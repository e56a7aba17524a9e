// Stand-in for HUD Text (NGUI add-on): UIFollowTarget (keeps a HUD widget on a world object), written for this project.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera uiCamera;

	// the world-to-screen-to-UI projection is not rebuilt: the widget takes the target's position
	protected virtual void LateUpdate()
	{
		if ( target != null ) transform.position = target.position;
	}
}
