// Stand-in for NodeCanvas v1: Task (a graph node's behaviour, a component on the graph's GameObject), written for this project.
using System;
using System.Reflection;
using UnityEngine;
using NodeCanvas.StateMachines;
using NodeCanvas.Variables;

namespace NodeCanvas
{
	public abstract class Task : MonoBehaviour
	{
		/// The engine messages (or "OnCustomEvent") whose same-named methods the task receives.
		[AttributeUsage(AttributeTargets.Class)]
		public class EventListenerAttribute : Attribute
		{
			public string[] messages;
			public EventListenerAttribute( params string[] messages ) { this.messages = messages; }
		}

		/// The component of the agent's GameObject that becomes `agent` (the Transform when missing).
		[AttributeUsage(AttributeTargets.Class)]
		public class AgentTypeAttribute : Attribute
		{
			public Type type;
			public AgentTypeAttribute( Type type ) { this.type = type; }
		}

		Component m_agent;
		Blackboard m_blackboard;
		FSM m_fsm;

		protected Component agent { get { return m_agent; } }
		protected string agentInfo { get { return m_agent != null ? m_agent.name : "Self"; } }
		internal FSM fsm { get { return m_fsm; } }

		protected virtual string info { get { return GetType().Name; } }

		/// Sets the agent and blackboard; each BB variable field becomes the task's own copy, bound to the blackboard.
		internal void Bind( FSM fsm, Component owner, Blackboard bb )
		{
			m_fsm = fsm;
			m_blackboard = bb;
			AgentTypeAttribute at = (AgentTypeAttribute)Attribute.GetCustomAttribute( GetType(), typeof(AgentTypeAttribute) );
			m_agent = null;
			if( at != null && typeof(Component).IsAssignableFrom( at.type ) )
				m_agent = owner.gameObject.GetComponent( at.type );
			if( m_agent == null )
				m_agent = owner.transform;

			for( Type t = GetType(); t != null && t != typeof(Task); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( !typeof(BBVariable).IsAssignableFrom( f.FieldType ) || f.FieldType.IsAbstract )
						continue;
					BBVariable v = (BBVariable)f.GetValue( this );
					if( v == null )
						v = (BBVariable)Activator.CreateInstance( f.FieldType );
					else if( v.task != this )
						v = v.Copy();
					v.task = this;
					v.bb = bb;
					f.SetValue( this, v );
				}
			}
		}

		internal bool Listens( string message )
		{
			foreach( EventListenerAttribute a in Attribute.GetCustomAttributes( GetType(), typeof(EventListenerAttribute) ) )
				if( Array.IndexOf( a.messages, message ) >= 0 )
					return true;
			return false;
		}

		/// Calls the task's method named after the message (with the argument when it takes one).
		internal void Receive( string message, object arg )
		{
			for( Type t = GetType(); t != null && t != typeof(Task); t = t.BaseType )
			{
				MethodInfo m = t.GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if( m == null )
					continue;
				m.Invoke( this, m.GetParameters().Length == 0 ? null : new object[]{ arg } );
				return;
			}
		}
	}
}
