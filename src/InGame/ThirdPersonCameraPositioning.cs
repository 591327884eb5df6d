/*
 * Keeps the third-person camera at a distance behind a target point along a direction, shortening
 * that distance when geometry is in the way. FixedUpdate casts a ray backwards from the target up
 * to the current maximum distance. It either snaps the distance to just before the hit or eases it
 * back toward the maximum. cameraPosition then places the camera at the target minus the direction
 * times that distance plus any zoom offset. CameraZoom and CameraShake each keep at most one
 * coroutine of their kind, restarting it when called again, and both use unscaled time so
 * time-scale changes do not affect them.
 */
using UnityEngine;
using System.Collections;

namespace InGame {
    /// <summary>
    /// サードパーソンカメラポジショニング
    /// </summary>
    public class ThirdPersonCameraPositioning : Utility.MonoObject {
        /// <summary>
        /// 所持者
        /// </summary>
        [SerializeField] private ThirdPersonCameraControllerImpl owner_ = null;

        /// <summary>
        /// ターゲットに対しての最大距離
        /// </summary>
        [SerializeField] public float max_distance_ = 10f;

        /// <summary>
        /// ターゲットに対しての最小距離
        /// </summary>
        [SerializeField] public float min_distance_ = 0f;

        /// <summary>
        /// ターゲットに対しての既定の最大距離
        /// </summary>
        [SerializeField] public float default_max_distance_ = 10f;

        /// <summary>
        /// 最大距離に加算する距離
        /// </summary>
        private float offset_distance_ = 0f;

        /// <summary>
        /// 現在の最大距離
        /// </summary>
        private float curr_max_distance_ = 0f;

        /// <summary>
        /// 衝突判定用レイヤーマスク
        /// </summary>
        [SerializeField] private LayerMask layer_mask_ = new LayerMask();

        /// <summary>
        /// らーぷ速度
        /// </summary>
        [SerializeField] private float speed_ = 1f;

        /// <summary>
        /// ターゲット座標
        /// </summary>
        private Vector3 target_position_ = Vector3.zero;

        /// <summary>
        /// ターゲット座標設定
        /// </summary>
        public Vector3 targetPosition {
            get {
                return target_position_;
            }
            set {
                target_position_ = value;
            }
        }

        /// <summary>
        /// ターゲットに対しての方向
        /// </summary>
        private Vector3 direction_ = Vector3.forward;

        /// <summary>
        /// ターゲットに対しての方向
        /// </summary>
        public Vector3 direction {
            get {
                return direction_;
            }
            set {
                direction_ = value;
            }
        }

        /// <summary>
        /// 現在の距離
        /// </summary>
        private float curr_distance_ = 0f;

        /// <summary>
        /// カメラ座標取得
        /// </summary>
        public Vector3 cameraPosition {
            get {
                // For example, target (0,1,0), direction (0,0,1), distance 8 and offset 2 give
                // (0,1,-10). The direction is not normalised here, so its length scales the
                // result.
                return target_position_ + -direction_ * (curr_distance_ + offset_distance_);
            }
        }

        /// <summary>
        /// ズームコルーチン
        /// </summary>
        private Coroutine do_camera_zoom_coroutine_ = null;

        /// <summary>
        /// シェイクコルーチン
        /// </summary>
        private Coroutine do_camera_shake_coroutine_ = null;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init() {
            // The collision range is taken from default_max_distance_ here and is not changed
            // anywhere else in this class.
            curr_max_distance_ = default_max_distance_;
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
            // Activation starts at the full distance. FixedUpdate then pulls it in if something
            // blocks the ray.
            curr_distance_ = curr_max_distance_;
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
        /// ズーム
        /// </summary>
        public void CameraZoom(float distance, float speed) {
            // コルーチンを止める
            if(null != do_camera_zoom_coroutine_) {
                // Stopping the running coroutine first means a new zoom continues from the current
                // offset. Without it, two coroutines would both write offset_distance_.
                StopCoroutine(do_camera_zoom_coroutine_);
                do_camera_zoom_coroutine_ = null;
            }

            // コルーチン開始
            do_camera_zoom_coroutine_ = StartCoroutine(DoCameraZoom(distance, speed));
        }

        /// <summary>
        /// シェイク
        /// </summary>
        public void CameraShake(float time, float distance) {
            // コルーチンを止める
            if(null != do_camera_shake_coroutine_) {
                StopCoroutine(do_camera_shake_coroutine_);
                do_camera_shake_coroutine_ = null;
            }

            // コルーチン開始
            do_camera_shake_coroutine_ = StartCoroutine(DoCameraShake(time, distance));
        }

        #region Private Function

        /// <summary>
        /// フレーム移動
        /// </summary>
        private void FixedUpdate() {
            // 対象座標から既定で設定された方向へ仮想レイを飛ばして最大距離まで衝突判定を行う。
            // 障害物を登録する想定のため、最初に衝突したものを採用という形にしています。
            RaycastHit info;
            // Only the first hit within curr_max_distance_ on layer_mask_ is used.
            if(Physics.Raycast(target_position_, -direction_, out info, curr_max_distance_, layer_mask_.value)) {
                // 障害物に衝突した場合は衝突座標から、方向に少しずらした地点までの距離を算出する。
                curr_distance_ = Mathf.Max(0f, info.distance - direction_.magnitude);
            } else if(curr_distance_ != curr_max_distance_) {
                // 当たらなかった場合で現在の距離が最大距離と違う場合は最大距離へ寄せる。
                curr_distance_ = Mathf.Lerp(curr_distance_, curr_max_distance_, speed_ * Time.deltaTime);
            }
        }

        /// <summary>
        /// ズームコルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator DoCameraZoom(float distance, float speed) {
            // 指定距離まで時間をかけて寄せる
            do {
                yield return null;

                // Each frame closes a fraction of the remaining gap. The loop ends once Lerp lands
                // exactly on distance, and a step where speed times delta reaches 1 jumps straight
                // there because Lerp clamps t.
                offset_distance_ = Mathf.Lerp(offset_distance_, distance, speed * Time.unscaledDeltaTime);
            } while(offset_distance_ != distance);

            do_camera_zoom_coroutine_ = null;
        }

        /// <summary>
        /// シェイクコルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator DoCameraShake(float time, float distance) {
            var timer = 0f;
            var time_rate = 0f;

            // 指定した時間分シェイクする
            do {
                yield return null;

                timer += Time.unscaledDeltaTime;
                // For example, a 0.5 s shake at 0.1 s frames gives rates 0.2 through 1.0, which is
                // five random offsets before the loop exits.
                time_rate = timer / time;
                // Each frame passes a random point inside a sphere of radius distance as the
                // camera object's target position. The zero reset after the loop returns it to
                // rest.
                owner_.cameraObject.SetTargetCameraPosition(Random.insideUnitSphere * distance);
            } while(1f > time_rate);

            // カメラ位置を元に戻す
            owner_.cameraObject.SetTargetCameraPosition(Vector3.zero);

            do_camera_shake_coroutine_ = null;
        }

        #endregion
    }
}
