using UnityEngine;
using NodeCanvas.Variables;

namespace NodeCanvas{
	namespace Conditions{

		/// <summary>
		/// True on the frame the user clicks the field while the character may be moved by input
		/// (FieldCharacterSystem.IsMovable: the player, alive, in move, chase, ready or idle) and
		/// auto battle is off. The clicked point, on the ground plane at the character's height, is
		/// written to clickPos.
		/// </summary>
		[Category("@Custom/Input")]
		public class CheckClickToMove: ConditionTask {

			public BBVector clickPos;

			protected override string info{
				get {return "Click to move to " + clickPos;}
			}

			protected override bool OnCheck(){
				if (Input.GetMouseButtonDown(0) == false || SingleTon<GlobalApp>.inst.m_b_auto_battle){
					return false;
				}

				FieldCharacterSystem fcs = agent.gameObject.GetComponent<FieldCharacterSystem>();
				if (fcs == null || fcs.IsMovable() == false || Camera.main == null){
					return false;
				}

				Plane ground = new Plane(Vector3.up, agent.transform.position);
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				float f_dist = 0f;
				if (ground.Raycast(ray, out f_dist) == false){
					return false;
				}

				clickPos.value = ray.GetPoint(f_dist);
				return true;
			}
		}
	}
}
