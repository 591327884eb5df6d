using UnityEngine;

namespace InGame {
    /// <summary>
    /// エフェクトオブジェクト
    /// </summary>
    public class EffectObject : Utility.MonoObject {
        // エフェクト制御クラス
        [SerializeField] private EffectImpl owner_ = null;

        // ルートのParticleSystem
        [SerializeField] private ParticleSystem root_ps_ = null;

        /// <summary>
        /// 停止時イベント
        /// </summary>
        public delegate void OnStopped();

        /// <summary>
        /// 停止時イベント
        /// </summary>
        public event OnStopped onStopped = null;

        #region Method

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="owner">親クラス</param>
        public void Init(EffectImpl owner) {
            owner_ = owner;
            // A reused pooled object may still be playing, so it is stopped first and restarts
            // from the beginning.
            if(root_ps_.IsAlive()) {
                root_ps_.Stop();
            }

            root_ps_.Play();
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void UnInit() {
            root_ps_.Stop();

            owner_ = null;
        }

        /// <summary>
        /// フレーム移動
        /// </summary>
        public void MoveFrame() {
            // 停止しているかチェック
            if(root_ps_.isStopped && null != onStopped) {
                onStopped();
            }
        }

        /// <summary>
        /// エフェクトを止める
        /// </summary>
        public void StopEffect() {
            // Once the system reports isStopped, MoveFrame raises onStopped.
            root_ps_.Stop();
        }

        #endregion
    }
}
