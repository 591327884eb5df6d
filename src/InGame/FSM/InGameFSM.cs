using UnityEngine;
using Utility;

namespace InGame.FSM
{
	/// <summary>
	/// インゲーム有限ステートマシン
	/// </summary>
	public class InGameFSM : MonoBehaviour {
		public static InGameFSM instance = null;
		
		// ステートマシン
		[SerializeField] private StateMachine state_machine_ = null;
		
		public InGameFSM() {
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void Init() {
			state_machine_.Init();
		}

		/// <summary>
		/// 解放
		/// </summary>
		public void UnInit() {
			state_machine_.UnInit();
		}

		/// <summary>
		/// フレーム移動
		/// </summary>
		public void MoveFrame() {
			state_machine_.MoveFrame();
		}

		/// <summary>
		/// 次ステートのセット
		/// </summary>
		/// <param name="type">ステートタイプ</param>
		public void SetNextState(InGameFSMType type) {
			// States are keyed by the integer value of InGameFSMType.
			state_machine_.SetNextState((int)type, true);
		}
		
		/// <summary>
		/// ステートの取得
		/// </summary>
		public T GetState<T>(InGameFSMType state_type) where T : State {
			// Returns null when the state is not a T.
			return state_machine_.GetState((int)state_type) as T;
		}
		
		#region MonoBehaviour
		
		void Awake() {
			// The singleton is the last InGameFSM to wake.
			instance = this;
		}
		
		#endregion
	}
}
