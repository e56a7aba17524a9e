// Stand-in for NodeCanvas v1: AgentUtilities (forwards the agent's engine messages to listening tasks), written for this project.
using UnityEngine;
using NodeCanvas.StateMachines;

namespace NodeCanvas
{
	public class AgentUtilities : MonoBehaviour
	{
		void OnMouseDown() { Forward( "OnMouseDown" ); }
		void OnMouseUp() { Forward( "OnMouseUp" ); }

		void Forward( string message )
		{
			foreach( FSMOwner owner in GetComponents<FSMOwner>() )
				if( owner.FSM != null )
					owner.FSM.Dispatch( message );
		}
	}
}
