/*
 * Wraps a serialized StateMachine as a scene singleton, forwarding its lifecycle calls and turning
 * OutGameFSMType values into the integer state IDs it uses.
 */
using Utility;
using UnityEngine;

namespace OutGame.FSM
{
	//-----------------------------------------------------------------------
	// OutGame FSM
	//-----------------------------------------------------------------------
	public class OutGameFSM : MonoBehaviour
	{
		public static OutGameFSM instance = null;
		[SerializeField] private StateMachine state_machine_ = null;

		public void Init()
		{
			this.state_machine_.Init();
		}
		
		public void UnInit()
		{
			this.state_machine_.UnInit();
		}
		
		public void MoveFrame()
		{
			this.state_machine_.MoveFrame();
		}

		public void SetPrevState(OutGameFSMType default_prev_type, bool immediate = true)
		{
			// Returns to the machine's previous state when one exists, otherwise to the given
			// default type.
			if (null != state_machine_.prevState)
			{
				state_machine_.SetNextState(state_machine_.prevState.Type, immediate);
			}
			else
			{
				state_machine_.SetNextState((int)default_prev_type, immediate);
			}
		}

		public void SetNextState(OutGameFSMType type, bool immediate = true)
		{
			this.state_machine_.SetNextState((int)type, immediate);
		}
		
		public T GetState<T>(OutGameFSMType state_type) where T : State
		{
			// The as cast yields null when the stored state is not of type T.
			return this.state_machine_.GetState((int)state_type) as T;
		}
		
		private void Awake()
		{
            // Static access is assigned only here, once this component has awoken.
            OutGameFSM.instance = this;
		}
	}
}
