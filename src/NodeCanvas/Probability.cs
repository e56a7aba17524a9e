/*
 * Condition that draws a new random number each time it is evaluated and passes with chance
 * probability divided by maxValue.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Variables;

namespace NodeCanvas{
	namespace Actions{


		[Category("✫ Utility")]
		[Description("Return true or false based on the probability settings. Outcome is calculated EACH time this is checked")]
		public class Probability: ConditionTask {
	
			public BBFloat probability = new BBFloat(){value = 0.5f};
			public BBFloat maxValue = new BBFloat(){value = 1f};
			
			protected override string info{
				get {return (probability.value / maxValue.value) * 100 + "%"; }
			}
	
			protected override bool OnCheck(){
				// With the defaults, the roll falls between 0 and 1 and passes when it is at most
				// 0.5, about half the time, so info shows 50%.
				return Random.Range(0f, maxValue.value) <= probability.value;
			}
		}
	}
}
