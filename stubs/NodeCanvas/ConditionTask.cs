// Stand-in for NodeCanvas v1: ConditionTask (a transition's check), written for this project.

namespace NodeCanvas
{
	public abstract class ConditionTask : Task
	{
		public bool invert;

		bool m_b_yielded;
		bool m_b_yield_value;
		int m_yield_tick;

		protected virtual bool OnCheck() { return true; }

		/// Makes the next check (within the graph's next update) answer `value`.
		protected void YieldReturn( bool value )
		{
			m_b_yielded = true;
			m_b_yield_value = value;
			m_yield_tick = fsm != null ? fsm.tick : 0;
		}

		public bool CheckCondition()
		{
			bool result;
			if( m_b_yielded && ( fsm == null || fsm.tick - m_yield_tick <= 1 ) )
				result = m_b_yield_value;
			else
				result = OnCheck();
			m_b_yielded = false;
			return invert ? !result : result;
		}
	}
}
