// Stand-in for NGUI 3.x's example script SpinWithMouse (a drag spins the object about its up axis), written for this project.
using UnityEngine;

public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;

	// NGUI sends OnDrag with the pointer's movement in pixels
	public void OnDrag( Vector2 delta )
	{
		Transform t = target != null ? target : transform;
		t.localRotation = Quaternion.Euler( 0f, -0.5f * delta.x * speed, 0f ) * t.localRotation;
	}
}
