using UnityEngine;

namespace InGame {
	/// <summary>
	/// サードパーソンカメラロックオン
	/// </summary>
	public class ThirdPersonCameraLockOn : Utility.MonoObject {
        /// <summary>
        /// 所持者
        /// </summary>
        [SerializeField] private ThirdPersonCameraControllerImpl owner_ = null;

		// ロックオンするか
		private bool targeted_ = false;

        /// <summary>
        /// ロックオンするか
        /// </summary>
		public bool targeted {
			get { return targeted_; }
			set { targeted_ = value; }
		}

		// 経過時間
		private float time_ = 0f;

        /// <summary>
        /// 経過時間
        /// </summary>
		public float time {
			get { return time_; }
			set { time_ = value; }
		}

		// 現在追従すべき座標
		private Vector3 curr_position_ = Vector3.zero;
		
		/// <summary>
		/// 現在追従すべき座標
		/// </summary>
		public Vector3 currPosition {
			get { return curr_position_; }
			set { curr_position_ = value; }
		}

        /// <summary>
        /// らーぷ速度
        /// </summary>
        [SerializeField] private float speed_ = 1f;

		// ターゲットの座標
		private Vector3 target_position_ = Vector3.zero;

        /// <summary>
        /// ターゲットの座標
        /// </summary>
		public Vector3 targetPosition {
			get { return target_position_; }
		}

		// 自身の座標
		private Vector3 actor_position_ = Vector3.zero;

        /// <summary>
        /// 自身の座標
        /// </summary>
		public Vector3 actorPosition {
			get { return actor_position_; }
			set { actor_position_ = value; }
		}

		// ターゲットの座標
		private Vector3 target_actor_position_ = Vector3.zero;

        /// <summary>
        /// ターゲットの座標
        /// </summary>
		public Vector3 targetActorPosition {
			get { return target_actor_position_; }
			set { target_actor_position_ = value; }
		}

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init() {
            
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void UnInit() {
            
        }

        /// <summary>
        /// アクティブ化
        /// </summary>
		public void Actived() {
		}

        /// <summary>
        /// 非アクティブ化
        /// </summary>
		public void Deactived() {
		}

        /// <summary>
        /// フレーム移動
        /// </summary>
		public void MoveFrame() {
			// Not targeted snaps straight to the actor with no easing. time_ is kept as it is;
			// TimeZero restarts the ramp.
			if(targeted_) {
				// 自身とターゲットの中間
				target_position_ = Vector3.Lerp(actor_position_, target_actor_position_, 0.5f);

                // 現在固定座標をターゲットの中間座標までに時間をかけて寄せる
				time_		= Mathf.Lerp(time_, 1f, speed_ * Time.deltaTime);
				// Aims at the midpoint. With the actor at (0,0,0) and the target at (4,0,0), it
				// aims at (2,0,0).
				curr_position_ = Vector3.Lerp(curr_position_, target_position_, time_);
            } else {
				curr_position_ = actor_position_;
			}
		}

        /// <summary>
        /// 時間をゼロに
        /// </summary>
		public void TimeZero() {
			// Call this when a new lock-on starts, so it eases in again instead of jumping.
			time_ = 0f;
		}
	}
}
