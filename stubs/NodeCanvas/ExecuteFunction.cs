// Stand-in for NodeCanvas v1: ExecuteFunction (script-control action calling a method of the agent), written for this project.
using UnityEngine;

namespace NodeCanvas.Actions
{
	[Category("✫ Script Control")]
	[Description("Calls a method of a component on the agent once, with the given arguments")]
	public class ExecuteFunction : ActionTask
	{
		[RequiredField] public string scriptName;
		[RequiredField] public string methodName;
		public object[] args;

		protected override string info { get { return scriptName + "." + methodName + "()"; } }

		protected override void OnExecute()
		{
			object result;
			EndAction( ScriptCall.Call( agent.gameObject, scriptName, methodName, args, out result ) );
		}
	}
}
