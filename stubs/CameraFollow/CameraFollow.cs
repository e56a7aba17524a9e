// Stand-in for a follow-camera script (CameraFollow: eases toward the target plus an offset), written for this project.
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	public Vector3 positionOffset = Vector3.zero;
	public Vector3 rotationOffset = Vector3.zero;
	public float followSpeed = 5f;
	public float rotateDamping = 5f;

	protected virtual void LateUpdate()
	{
		if ( target == null ) return;
		float dt = Time.deltaTime;
		transform.position = Vector3.Lerp( transform.position, target.position + positionOffset, followSpeed * dt );
		transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.Euler( rotationOffset ), rotateDamping * dt );
	}
}
