using UnityEngine;

namespace Utility
{
	/// <summary>
	/// One state of a StateMachine, keyed there by Type. StateActive runs once when the machine is
	/// initialised; StateEnter and StateLeave on each switch; StateMoveFrame every machine frame.
	/// </summary>
	public abstract class State : MonoBehaviour
	{
		public abstract int Type { get; }

		public abstract void StateActive();

		public abstract void StateEnter();

		public abstract void StateLeave();

		public abstract void StateMoveFrame();
	}
}
