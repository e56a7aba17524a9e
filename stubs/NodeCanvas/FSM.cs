// Stand-in for NodeCanvas v1: FSM (named states of action tasks, transitions on condition tasks), written for this project.
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
	/// The graph. Its tasks are components on its GameObject; the graph is kept in lists of them so
	/// that Instantiate points a copy at its own tasks.
	public class FSM : MonoBehaviour
	{
		public bool isRunning;
		public string currentStateName;

		public List<string> m_state_names = new List<string>();
		public List<string> m_action_states = new List<string>();
		public List<ActionTask> m_actions = new List<ActionTask>();
		public List<string> m_transition_froms = new List<string>();
		public List<string> m_transition_tos = new List<string>();
		public List<ConditionTask> m_transition_conditions = new List<ConditionTask>();

		bool m_b_paused;
		Component m_agent;
		Blackboard m_blackboard;

		/// Graph updates so far; a condition's YieldReturn holds until the update after the one it fell in.
		internal int tick;

		/// The first added state is the start state.
		public void AddState( string name, params ActionTask[] actions )
		{
			m_state_names.Add( name );
			foreach( ActionTask a in actions )
			{
				m_action_states.Add( name );
				m_actions.Add( a );
			}
		}

		/// from == null: from any state.
		public void AddTransition( string from, string to, ConditionTask condition )
		{
			m_transition_froms.Add( from );
			m_transition_tos.Add( to );
			m_transition_conditions.Add( condition );
		}

		/// Starts from the first state; a graph already running or paused for the same agent just goes on.
		internal void StartGraph( Component agent, Blackboard blackboard )
		{
			if( ( isRunning || m_b_paused ) && agent == m_agent )
			{
				m_b_paused = false;
				isRunning = true;
				return;
			}
			if( isRunning || m_b_paused )
				StopGraph();
			if( m_state_names.Count == 0 )
			{
				Debug.LogError( "FSM '" + name + "' has no states" );
				return;
			}
			m_agent = agent;
			m_blackboard = blackboard;
			foreach( ActionTask a in m_actions )
				if( a != null ) a.Bind( this, agent, blackboard );
			foreach( ConditionTask c in m_transition_conditions )
				if( c != null ) c.Bind( this, agent, blackboard );
			isRunning = true;
			EnterState( m_state_names[0] );
		}

		internal void StopGraph()
		{
			ForCurrentActions( a => a.StopAction() );
			isRunning = false;
			m_b_paused = false;
			currentStateName = null;
		}

		internal void PauseGraph()
		{
			if( !isRunning )
				return;
			ForCurrentActions( a => a.PauseAction() );
			isRunning = false;
			m_b_paused = true;
		}

		/// One frame: the first transition whose condition holds (any-state ones first) is taken;
		/// otherwise the current state's running actions update.
		internal void UpdateGraph()
		{
			if( !isRunning )
				return;
			tick++;
			if( CheckTransitions( true ) || CheckTransitions( false ) )
				return;
			ForCurrentActions( a => a.UpdateAction() );
		}

		/// Sends a message to the tasks whose class listens for it ([Task.EventListener]).
		public void Dispatch( string message, object arg = null )
		{
			if( !isRunning )
				return;
			List<Task> seen = new List<Task>();
			foreach( ConditionTask c in m_transition_conditions )
				if( c != null && !seen.Contains( c ) && c.Listens( message ) ) { seen.Add( c ); c.Receive( message, arg ); }
			foreach( ActionTask a in m_actions )
				if( a != null && !seen.Contains( a ) && a.Listens( message ) ) { seen.Add( a ); a.Receive( message, arg ); }
		}

		bool CheckTransitions( bool b_any_state )
		{
			for( int i = 0; i < m_transition_conditions.Count && isRunning; i++ )
			{
				string from = m_transition_froms[i];
				if( b_any_state ? from != null : from != currentStateName )
					continue;
				ConditionTask c = m_transition_conditions[i];
				if( c == null || c.CheckCondition() )
				{
					ForCurrentActions( a => a.StopAction() );
					EnterState( m_transition_tos[i] );
					return true;
				}
			}
			return false;
		}

		void EnterState( string state )
		{
			if( !m_state_names.Contains( state ) )
				Debug.LogError( "FSM '" + name + "' has no state '" + state + "'" );
			currentStateName = state;
			ForCurrentActions( a => a.ExecuteAction() );
		}

		void ForCurrentActions( System.Action<ActionTask> f )
		{
			for( int i = 0; i < m_actions.Count; i++ )
				if( m_action_states[i] == currentStateName && m_actions[i] != null )
					f( m_actions[i] );
		}
	}
}
