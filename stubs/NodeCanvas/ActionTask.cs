// Stand-in for NodeCanvas v1: ActionTask (a state's action: executes, updates each frame until it ends), written for this project.
using UnityEngine;

namespace NodeCanvas
{
	public abstract class ActionTask : Task
	{
		bool m_b_inited;

		public bool isRunning { get; private set; }
		public bool isPaused { get; private set; }
		public bool? lastResult { get; private set; }
		public float elapsedTime { get; private set; }

		/// Called once before the first execution; a non-null string is an error that fails the action.
		protected virtual string OnInit() { return null; }
		protected virtual void OnExecute() { }
		protected virtual void OnUpdate() { }
		/// Called when the running action is interrupted (its state left or the graph stopped).
		protected virtual void OnStop() { }
		protected virtual void OnPause() { }

		protected void EndAction() { EndAction( true ); }

		protected void EndAction( bool success )
		{
			isRunning = false;
			lastResult = success;
		}

		internal void ExecuteAction()
		{
			isRunning = true;
			isPaused = false;
			lastResult = null;
			elapsedTime = 0f;
			if( !m_b_inited )
			{
				m_b_inited = true;
				string error = OnInit();
				if( error != null )
				{
					Debug.LogError( "<" + GetType().Name + "> " + error );
					EndAction( false );
					return;
				}
			}
			OnExecute();
		}

		internal void UpdateAction()
		{
			if( !isRunning )
				return;
			isPaused = false;
			elapsedTime += Time.deltaTime;
			OnUpdate();
		}

		internal void PauseAction()
		{
			if( isRunning && !isPaused )
			{
				isPaused = true;
				OnPause();
			}
		}

		internal void StopAction()
		{
			if( isRunning )
			{
				isRunning = false;
				isPaused = false;
				OnStop();
			}
		}
	}
}
