/*
 * Plain wrapper that tracks one spawned EffectObject and decides when it may be removed. Init
 * starts the object and listens for its onStopped event. MoveFrame forwards each frame to the
 * object and advances the lifetime timer. The destroyable flag is set either when the particle
 * system reports that it has stopped or when a positive lifetime runs out, and the manager polls
 * it. position and rotation read and write the object's local transform directly, so effectObject
 * must be assigned before they are used.
 */
using UnityEngine;

namespace InGame {
    /// <summary>
    /// エフェクト実装
    /// </summary>
    public class EffectImpl : Effect {
        // ユニークID
        private int unique_id_ = 0;

        /// <summary>
        /// ユニークID
        /// </summary>
        public int uniqueID {
            get { return unique_id_; }
            set { unique_id_ = value; }
        }

        // 持ち主
        private Actor owner_ = null;

        /// <summary>
        /// 持ち主
        /// </summary>
        public Actor owner {
            get { return owner_; }
            set { owner_ = value; }
        }

        // エフェクトオブジェクト
        private EffectObject effect_object_ = null;

        /// <summary>
        /// エフェクトオブジェクト
        /// </summary>
        public EffectObject effectObject {
            get { return effect_object_; }
            set { effect_object_ = value; }
        }

        /// <summary>
        /// ローカル座標
        /// </summary>
        public Vector3 position {
            get { return effect_object_.localPosition; }
            set { effect_object_.localPosition = value; }
        }

        /// <summary>
        /// ローカル回転
        /// </summary>
        public Quaternion rotation {
            get { return effect_object_.localRotation; }
            set { effect_object_.localRotation = value; }
        }

        // 生存時間
        private float life_time_ = 0f;

        /// <summary>
        /// 生存時間
        /// </summary>
        public float lifeTime {
            get { return life_time_; }
            set { life_time_ = value; }
        }

        // 削除可能か
        private bool destroyable_ = false;

        /// <summary>
        /// 削除可能か
        /// </summary>
        public bool isDestoryable {
            get { return destroyable_; }
            set { destroyable_ = value; }
        }

        // 経過時間
        private float timer_ = 0f;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init() {
            // Must run after effectObject is assigned. EffectObject.Init stores this wrapper and
            // restarts the root particle system from the beginning.
            effect_object_.Init(this);
            effect_object_.onStopped += OnStoppedEffect;
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void UnInit() {
            effect_object_.onStopped -= OnStoppedEffect;
            effect_object_.UnInit();
        }

        /// <summary>
        /// フレーム移動
        /// </summary>
        public void MoveFrame() {
            effect_object_.MoveFrame();

            // 生存時間が設定されている場合は経過時間で削除可能にする
            if(0f < life_time_) {
                timer_ += Time.deltaTime;
                if(timer_ >= life_time_) {
                    destroyable_ = true;
                }
            }
        }

        /// <summary>
        /// エフェクト停止時のイベント受け取り
        /// </summary>
        private void OnStoppedEffect() {
            // EffectObject.MoveFrame raises onStopped on every frame while the system is stopped,
            // so detaching here makes the handler run once. The later removal in UnInit then has
            // nothing to remove, which a C# event ignores.
            effect_object_.onStopped -= OnStoppedEffect;
            destroyable_ = true;
        }
    }
}
