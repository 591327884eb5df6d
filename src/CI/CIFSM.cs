/*
 * Wraps a serialized state machine as a static instance set in Awake, forwarding init, teardown,
 * per-frame ticks and state requests, and casting the enum to the int ids the machine uses.
 */
using UnityEngine;

namespace CI
{
	public enum CIFSMType
	{
		Ready,
		Play
	}

	public class CIFSM : MonoBehaviour
	{
		[SerializeField]
		Utility.StateMachine state_machine_ = null;

		public static CIFSM instance = null;

		public void Init()
		{
			state_machine_.Init();
		}

		public void UnInit()
		{
			state_machine_.UnInit();
		}

		public void MoveFrame()
		{
			state_machine_.MoveFrame();
		}

		public void SetNextState(CIFSMType type)
		{
			state_machine_.SetNextState((int)type, false);
		}

		/// <summary>
		/// Because of the as cast, this returns null when the stored state is not a T.
		/// </summary>
		public T GetState<T>(CIFSMType state_type) where T : Utility.State
		{
			var state = state_machine_.GetState((int)state_type);

			return state as T;
		}

		void Awake()
		{
			instance = this;
		}
	}
}
