/*
 * Condition that fails while a coroutine adds up elapsed frame time toward timeout, then passes
 * once and resets.
 */
using UnityEngine;
using System.Collections;
using NodeCanvas;
using NodeCanvas.Variables;

namespace NodeCanvas{
	
	namespace Conditions{


		[Category("✫ Utility")]
		[Description("Will return true after a specific amount of time has passed and false while still counting down")]
		public class Timeout: ConditionTask {
	
			public BBFloat timeout = new BBFloat(){value = 1f};

			private float currentTime = 0;
	
			protected override string info{
				get {return "Timed Out " + Mathf.Round((currentTime / timeout.value) * 100) + "%"; }
			}
	
			protected override bool OnCheck(){
				if (currentTime < timeout.value){
					// A zero count means no countdown is running, so the first check starts Count
					// and later checks only read currentTime.
					if (currentTime == 0){
						StartCoroutine(Count());
					}
					return false;
				} else {
					// Resetting to zero lets the next check start a new countdown, so with timeout
					// 1 a condition checked every frame passes about once a second.
					currentTime = 0;
					return true;
				}
			}

			IEnumerator Count(){
				while (currentTime < timeout.value){
					currentTime += Time.deltaTime;
					yield return null;
				}
			}
		}
	}
}
