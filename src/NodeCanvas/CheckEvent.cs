/*
 * Condition that passes only when an OnCustomEvent message carries a string equal to the
 * blackboard eventName. Polling through OnCheck always fails, so success comes only from
 * YieldReturn in the listener.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Variables;

namespace NodeCanvas{
	namespace Conditions{


		[Task.EventListener("OnCustomEvent")]
		[Category("✫ Utility")]
		[Description("Check if an event is received and return true for one frame")]
		public class CheckEvent: ConditionTask {

			[RequiredField]
			public BBString eventName;
	
			protected override string info{
				get {return "[" + eventName + "]";}
			}

			protected override bool OnCheck(){
				return false;
			}
	
			void OnCustomEvent(string receivedEvent){
				if (receivedEvent == eventName.value){
					YieldReturn(true);
				}
			}
		}
	}
}
