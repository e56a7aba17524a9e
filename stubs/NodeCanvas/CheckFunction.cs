// Stand-in for NodeCanvas v1: CheckFunction (script-control condition on a bool method of the agent), written for this project.
using UnityEngine;

namespace NodeCanvas.Conditions
{
	[Category("✫ Script Control")]
	[Description("True when the bool a method of a component on the agent returns equals checkValue")]
	public class CheckFunction : ConditionTask
	{
		[RequiredField] public string scriptName;
		[RequiredField] public string methodName;
		public object[] args;
		public bool checkValue = true;

		protected override string info { get { return scriptName + "." + methodName + "() == " + checkValue; } }

		protected override bool OnCheck()
		{
			object result;
			return ScriptCall.Call( agent.gameObject, scriptName, methodName, args, out result ) && result is bool && (bool)result == checkValue;
		}
	}
}
