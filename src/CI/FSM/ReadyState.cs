/*
 * First state: on entry it has the builder send its reset message, then at once requests a move to
 * Play.
 */
using UnityEngine;

namespace CI.FSM
{
	public class ReadyState : Utility.State<ReadyState>
	{
		[SerializeField]
		Utility.SingletonBuilder builder_ = null;

		public override int Type { get { return (int)CIFSMType.Ready; } }

		public override void StateActive()
		{

		}

		public override void StateEnter()
		{
			builder_.SendResetMessage();

			// The reset is sent before Play is requested, so the change happens only after it.
			CIFSM.instance.SetNextState(CIFSMType.Play);
		}

		public override void StateLeave()
		{

		}

		public override void StateMoveFrame()
		{

		}
	}
}
