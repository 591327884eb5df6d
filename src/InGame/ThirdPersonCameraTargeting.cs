/*
 * Picks the actor the camera is aimed at and reports it to the game page UI. While enabled,
 * FixedUpdate casts a ray from origin along direction with its pitch removed. The first collider
 * on pick_layer_ within distance_ that carries an ActorObject of a living actor becomes the
 * target. A miss keeps the previous target instead of clearing it. Init fetches the GamePageUI;
 * while that is null, targeting still works but the UI calls are skipped.
 */
using UnityEngine;

namespace InGame {
	/// <summary>
	/// サードパーソンカメラターゲット
	/// </summary>
	public class ThirdPersonCameraTargeting : Utility.MonoObject {
        /// <summary>
        /// 所持者
        /// </summary>
        [SerializeField] private ThirdPersonCameraControllerImpl owner_ = null;

        /// <summary>
        /// ゲームページUI
        /// </summary>
		private UI.GamePageUI game_page_ui_ = null;

		// 選択したアクター
		private Actor targeted_actor_ = null;

		/// <summary>
		/// 選択したアクター
		/// </summary>
		public Actor targetedActor {
			get { return targeted_actor_; }
		}
		
		// ターゲット選択可能か
		private bool enable_ = false;
		
		/// <summary>
		/// 光線ヒットレイヤー
		/// </summary>
        [SerializeField] private LayerMask pick_layer_ = new LayerMask();

        /// <summary>
        /// 距離
        /// </summary>
        [SerializeField] private float distance_ = 20f;

        /// <summary>
        /// 光線の発射地点
        /// </summary>
        private Vector3 origin_ = Vector3.zero;

        /// <summary>
        /// 光線の発射地点
        /// </summary>
        public Vector3 origin {
            get { return origin_; }
            set { origin_ = value; }
        }

        /// <summary>
        /// 光線の発射方向
        /// </summary>
        private Vector3 direction_ = Vector3.forward;

        /// <summary>
        /// 光線の発射方向
        /// </summary>
        public Vector3 direction {
            get { return direction_; }
            set { direction_ = value; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init() {
			game_page_ui_ = Common.UI.PageUIManager<UI.PageUIType, UI.PageUI>.instance.GetPageUIByType<UI.GamePageUI>(UI.PageUIType.Game);
		}

        /// <summary>
        /// 解放
        /// </summary>
        public void UnInit() {
			game_page_ui_ = null;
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
		}

        /// <summary>
        /// ターゲット選択設定
        /// </summary>
		public void EnableTargeting(bool enable) {
			enable_ = enable;
			// Enabling or disabling also shows or hides the target mark, but neither clears
			// targetedActor.
			ShowTargetUI(enable_);
		}

        /// <summary>
        /// ターゲットUI表示設定
        /// </summary>
		private void ShowTargetUI(bool show) {
			if(null != game_page_ui_) {
				game_page_ui_.ShowTargetMark(show);
			}
		}

        /// <summary>
        /// ターゲットセット
        /// </summary>
		private void SetTarget(Actor target) {
			targeted_actor_ = target;

			if(null != game_page_ui_) {
				game_page_ui_.SetTarget(targeted_actor_);
			}
		}

        /// <summary>
        /// フレーム移動
        /// </summary>
        private void FixedUpdate() {
            if(enable_) {
                // 方向をクォータニオンに変換してピッチを除いた向きを取り出す
                var rotate = Quaternion.LookRotation(direction_);
                // Zeroing the X Euler angle flattens the ray. A direction tilted 30 degrees
                // downward still casts horizontally along the same heading, and roll is kept.
                rotate.eulerAngles = new Vector3(0f, rotate.eulerAngles.y, rotate.eulerAngles.z);
                var ray = new Ray(origin_, rotate * Vector3.forward);
                var actor = PickActorByRay(ray);
                if(null != actor) {
                    SetTarget(actor);
                }
            }
        }

        /// <summary>
        /// 光線でアクターピック
        /// </summary>
        private Actor PickActorByRay(Ray ray) {
			var hit = new RaycastHit();
			// QueryTriggerInteraction.Collide lets trigger colliders count as hits.
			if(Physics.Raycast(ray, out hit, distance_, pick_layer_.value, QueryTriggerInteraction.Collide)) {
				var actor_object = hit.collider.GetComponent<ActorObject>();
				if(null != actor_object) {
					var actor = actor_object.owner;
					// Raycast reports only the nearest hit, so a dead actor in front returns null.
					// The ray does not pass through it to a living actor behind it.
					if(!actor.HasCondition(ActorConditionFlags.Die)) {
						return actor;
					}
				}
			}
			
			return null;
		}
	}
}
