using UnityEngine;

public class AttachCamera:MonoBehaviour
{
		public Transform target;
		public Vector3 offset = new Vector3(0, 5, -5);
		private Transform myTransform;

		void Start(){
				myTransform = transform; //doing this only once in start is more efficient than referencing transform multiple times.
		}

		void FixedUpdate(){
				if(target != null){
						// The camera snaps to the target each physics step with no smoothing. A
						// target at (2,0,3) puts it at (2,5,-2).
						myTransform.position = target.position + offset;
						// This runs after positioning, so the aim is taken from the new spot.
						myTransform.LookAt(target.position, Vector3.up);
				}
		}

}
