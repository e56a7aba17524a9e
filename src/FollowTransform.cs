using UnityEngine;

/// <summary>
/// Keeps this object at tf_target's position, after the target has moved this frame.
/// </summary>
public class FollowTransform : MonoBehaviour
{
	public Transform tf_target;

	void LateUpdate()
	{
		if (tf_target != null)
			transform.position = tf_target.position;
	}
}
