using UnityEngine;

namespace InGame {
	/// <summary>
	/// サードパーソンカメラスクロール
	/// </summary>
	public class ThirdPersonCameraScrolling : Utility.MonoObject {
        /// <summary>
        /// 所持者
        /// </summary>
        [SerializeField] private ThirdPersonCameraControllerImpl owner_ = null;

        /// <summary>
        /// オイラー角で回転させる量
        /// </summary>
        [SerializeField] private Vector3 rotate_ = Vector3.zero;

        /// <summary>
        /// 回転の最小Pitch
        /// </summary>
        [SerializeField] private float min_angle_;

        /// <summary>
        /// 回転の最大Pitch
        /// </summary>
        [SerializeField] private float max_angle_;

        /// <summary>
        /// らーぷスピード
        /// </summary>
		[SerializeField] private float speed_ = 1f;

		// スクロール可能か
		private bool enable_ = false;
		
		// 現在処理中のタッチIDのインデックス
		private int touch_index_ = 0;

		// 直前のタッチ座標
		private Vector2 prev_pos_ = Vector2.zero;
		
		/// <summary>
		/// カメラの回転情報
		/// </summary>
		public Quaternion cameraRotate {
			// The setter stores Unity's 0 to 360 euler angles, the same range MoveFrame keeps
			// rotate_.x in.
			get { return Quaternion.Euler(rotate_); }
            set { rotate_ = value.eulerAngles; }
		}

		/// <summary>
		/// カメラの向いている方向
		/// </summary>
		public Vector3 cameraForward {
			get { return cameraRotate * Vector3.forward; }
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
			// Scrolling stays off after activation until EnableScrolling(true).
			EnableScrolling(false);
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
			if(enable_) {
				// 現在選択しているタッチIDが存在しない
				if(touch_index_ >= Input.touchCount) {
					// The tracked touch index is gone, for example after a finger lifted, so this
					// frame is skipped rather than reading out of range.
					return;
				}

				// ドラッグ量取得
				var drag = Input.touches[touch_index_].deltaPosition;

                // 回転座標計算
				rotate_.x = Mathf.Repeat(rotate_.x - drag.y * speed_, 360f);
				// Dragging up lowers pitch. Repeat wraps both angles into 0 to 360.
				rotate_.y = Mathf.Repeat(rotate_.y + drag.x * speed_, 360f);

                // 制約座標計算
				if(180f <= rotate_.x) {
					// Pitch at 180 or above counts as negative, so min_angle_ is read as a
					// negative angle. With min -30 and max 60, 300 becomes 330 and 80 becomes 60.
					rotate_.x = Mathf.Max(360f + min_angle_, rotate_.x);
				} else {
					rotate_.x = Mathf.Min(max_angle_, rotate_.x);
				}
			}
        }

        /// <summary>
        /// スクロールの有無設定
        /// </summary>
		public void EnableScrolling(bool enable) {
			enable_ = enable;

			// タッチが存在しているので、最後に登録されたタッチの情報を使う
			if(0 < Input.touchCount) {
				// This stores an index into Input.touches, not a fingerId. It picks the newest
				// touch.
				touch_index_ = Input.touchCount - 1;
			}
		}
	}
}
