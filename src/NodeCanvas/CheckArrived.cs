using UnityEngine;
using NodeCanvas.Variables;

namespace NodeCanvas{
	namespace Conditions{

		/// <summary>
		/// True when the agent stands within distance of the position on the ground (height is
		/// ignored).
		/// </summary>
		[Category("@Custom/Movement")]
		public class CheckArrived: ConditionTask {

			public BBVector position;
			public float distance = 0.5f;

			protected override string info{
				get {return "Arrived at " + position;}
			}

			protected override bool OnCheck(){
				Vector3 v = position.value - agent.transform.position;
				v.y = 0f;
				return v.magnitude <= distance;
			}
		}
	}
}
