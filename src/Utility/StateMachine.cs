using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utility
{
	/// <summary>
	/// The states of one flow, set in the scene, keyed by State.Type. A switch leaves the current
	/// state and enters the next one; a deferred switch waits for the next MoveFrame, so a state may
	/// ask for the next one from inside its own StateEnter.
	/// </summary>
	[Serializable]
	public class StateMachine
	{
		[SerializeField]
		private List<State> state_list_ = new List<State>();

		private Dictionary<int, State> state_dict_ = new Dictionary<int, State>();

		private State curr_state_ = null;
		private State prev_state_ = null;
		private State next_state_ = null;

		public State prevState
		{
			get { return prev_state_; }
		}

		/// <summary>
		/// Keys the states by their Type and activates each once. No state is entered yet.
		/// </summary>
		public void Init()
		{
			state_dict_.Clear();
			curr_state_ = null;
			prev_state_ = null;
			next_state_ = null;

			foreach (State state in state_list_)
			{
				if (null == state)
					continue;

				state_dict_[state.Type] = state;
				state.StateActive();
			}
		}

		/// <summary>
		/// Leaves the current state; the machine then holds no state until the next Init.
		/// </summary>
		public void UnInit()
		{
			if (null != curr_state_)
			{
				curr_state_.StateLeave();
			}

			curr_state_ = null;
			prev_state_ = null;
			next_state_ = null;
			state_dict_.Clear();
		}

		/// <summary>
		/// Runs a pending switch first, then one frame of the current state.
		/// </summary>
		public void MoveFrame()
		{
			if (null != next_state_)
			{
				State next_state = next_state_;
				next_state_ = null;
				ChangeState(next_state);
			}

			if (null != curr_state_)
			{
				curr_state_.StateMoveFrame();
			}
		}

		/// <summary>
		/// immediate switches now; otherwise the switch waits for the next MoveFrame, and a later
		/// request before it replaces this one. An unknown type is ignored.
		/// </summary>
		public void SetNextState(int type, bool immediate)
		{
			State state = GetState(type);
			if (null == state)
			{
				Debug.LogWarning(string.Format("StateMachine: no state of type {0}", type));
				return;
			}

			if (immediate)
			{
				next_state_ = null;
				ChangeState(state);
			}
			else
			{
				next_state_ = state;
			}
		}

		public State GetState(int type)
		{
			State state = null;
			state_dict_.TryGetValue(type, out state);

			return state;
		}

		private void ChangeState(State state)
		{
			if (null != curr_state_)
			{
				curr_state_.StateLeave();
				prev_state_ = curr_state_;
			}

			curr_state_ = state;
			curr_state_.StateEnter();
		}
	}
}
