/*
 * Two conditions that pass for one check when the agent's collider receives the mouse press or
 * release chosen in checkType. CheckMouseClick needs a 3D Collider and CheckMouseClick2D needs a
 * Collider2D. The EventListener attribute names the Unity messages these handlers take. Apart from
 * the agent type and display name, the two classes are identical.
 */
using UnityEngine;

namespace NodeCanvas{
	namespace Conditions{

		[Category("System Events")]

		//*******************************************************************//
		//                  !!! MUST HAVE A COLLIDER !!!                     //
		//*******************************************************************//

		[Task.AgentType(typeof(Collider))]
		[Task.EventListener("OnMouseDown", "OnMouseUp")]
		public class CheckMouseClick: ConditionTask {
		
			public MouseClickEvent checkType;

			public enum MouseClickEvent{
				MouseDown,
				MouseUp
			}

			protected override string info{
				get {return checkType.ToString();}
			}

			/// <summary>
			/// Polling never succeeds, so a true result can only come from YieldReturn in the mouse
			/// handlers below.
			/// </summary>
			protected override bool OnCheck(){
				return false;
			}

			void OnMouseDown(){
				if (checkType == MouseClickEvent.MouseDown){
					YieldReturn(true);
				}
			}

			void OnMouseUp(){
				if (checkType == MouseClickEvent.MouseUp){
					YieldReturn(true);
				}
			}
		}

		[Category("System Events")]
		[Name("Check Mouse Click 2D")]

		//*******************************************************************//
		//               !!!  MUST HAVE A 2D COLLIDER !!!                    //
		//*******************************************************************//

		[Task.AgentType(typeof(Collider2D))]
		[Task.EventListener("OnMouseDown", "OnMouseUp")]
		public class CheckMouseClick2D: ConditionTask {
		
			public MouseClickEvent checkType;

			/// <summary>
			/// This nested enum is separate from the one in CheckMouseClick, so a value of one type
			/// cannot be assigned to the other without a cast.
			/// </summary>
			public enum MouseClickEvent{
				MouseDown,
				MouseUp
			}

			protected override string info{
				get {return checkType.ToString();}
			}

			protected override bool OnCheck(){
				return false;
			}

			/// <summary>
			/// A press yields true only when MouseDown was chosen, so a MouseUp condition ignores
			/// presses and waits for the release.
			/// </summary>
			void OnMouseDown(){
				if (checkType == MouseClickEvent.MouseDown){
					YieldReturn(true);
				}
			}

			void OnMouseUp(){
				if (checkType == MouseClickEvent.MouseUp){
					YieldReturn(true);
				}
			}
		}
	}
}
