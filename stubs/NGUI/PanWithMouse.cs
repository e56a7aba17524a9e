// Stand-in for NGUI 3.x's example script PanWithMouse (tilts its object toward the mouse), written for this project.
using UnityEngine;

public class PanWithMouse : MonoBehaviour
{
	public Vector2 degrees = new Vector2( 5f, 3f );
	public float range = 1f;

	Quaternion mStart = Quaternion.identity;
	Vector2 mRot = Vector2.zero;

	protected virtual void Start() { mStart = transform.localRotation; }

	protected virtual void Update()
	{
		Vector3 pos = Input.mousePosition;
		float half_w = Screen.width * 0.5f;
		float half_h = Screen.height * 0.5f;
		if ( range < 0.1f ) range = 0.1f;
		float x = Mathf.Clamp( ( pos.x - half_w ) / half_w / range, -1f, 1f );
		float y = Mathf.Clamp( ( pos.y - half_h ) / half_h / range, -1f, 1f );
		// The easing uses scaled Time.deltaTime, so the tilt freezes at timeScale 0. NGUI's
		// example uses its unscaled real time.
		float t = Mathf.Clamp01( Time.deltaTime * 5f );
		mRot = new Vector2( Mathf.Lerp( mRot.x, x, t ), Mathf.Lerp( mRot.y, y, t ) );
		transform.localRotation = mStart * Quaternion.Euler( -mRot.y * degrees.y, mRot.x * degrees.x, 0f );
	}
}
