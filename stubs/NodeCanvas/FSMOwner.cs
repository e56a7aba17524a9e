// Stand-in for NodeCanvas v1: FSMOwner (runs an FSM each frame with its GameObject as agent), written for this project.
using UnityEngine;

namespace NodeCanvas.StateMachines
{
	public class FSMOwner : MonoBehaviour
	{
		[SerializeField] Blackboard m_blackboard;
		[SerializeField] FSM m_fsm;

		/// Falls back to the Blackboard on the owner's GameObject.
		public Blackboard blackboard
		{
			get { if( m_blackboard == null ) m_blackboard = GetComponent<Blackboard>(); return m_blackboard; }
			set { m_blackboard = value; }
		}

		public FSM FSM { get { return m_fsm; } set { m_fsm = value; } }

		public bool isRunning { get { return m_fsm != null && m_fsm.isRunning; } }
		public string currentStateName { get { return m_fsm != null ? m_fsm.currentStateName : null; } }

		/// Starts the FSM from its first state, or resumes it when paused (a running one goes on).
		public void StartBehaviour()
		{
			if( m_fsm == null )
			{
				Debug.LogWarning( "FSMOwner '" + name + "' has no FSM to start" );
				return;
			}
			if( GetComponent<AgentUtilities>() == null )
				gameObject.AddComponent<AgentUtilities>();
			m_fsm.StartGraph( this, blackboard );
		}

		public void StartBehaviour( FSM fsm )
		{
			if( m_fsm != null && m_fsm != fsm )
				m_fsm.StopGraph();
			m_fsm = fsm;
			StartBehaviour();
		}

		public void StopBehaviour() { if( m_fsm != null ) m_fsm.StopGraph(); }
		public void PauseBehaviour() { if( m_fsm != null ) m_fsm.PauseGraph(); }

		/// Reaches OnCustomEvent(name) of the condition tasks that listen for it.
		public void SendEvent( string eventName )
		{
			if( m_fsm != null )
				m_fsm.Dispatch( "OnCustomEvent", eventName );
		}

		void Update()
		{
			if( m_fsm != null )
				m_fsm.UpdateGraph();
		}
	}
}
