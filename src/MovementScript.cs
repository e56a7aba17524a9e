/*
 * Each physics step, moves the object's CharacterController on the ground plane from the
 * Horizontal and Vertical input axes, scaled by speed.
 */
using UnityEngine;

public class MovementScript:MonoBehaviour
{
		public float speed = 10.0f;
		private CharacterController cc;
	
		void Awake(){
				cc = GetComponent<CharacterController>();	
		}
	
		void FixedUpdate(){
				Vector3 dir = Vector3.zero;
				dir.x = Input.GetAxis("Horizontal") * speed;
				dir.z = Input.GetAxis("Vertical") * speed;
				cc.SimpleMove(dir);
		}

}
