/*
 * Counts consecutive hits landed by one player actor and resets the count when that actor takes
 * certain kinds of damage. Init subscribes OnHitAttack and OnDamage to the attack and actor
 * manager events. UnInit removes those handlers and clears the owner. Both handlers return early
 * until SetOwnerActor has supplied an owner. Each counted hit raises onNotifyCombo with the new
 * total, and each reset raises onResetCombo. Awake publishes the component through the static
 * instance field.
 */
using UnityEngine;

namespace InGame {
    /// <summary>
    /// コンボシステム
    /// </summary>
	public class ComboSystem : MonoBehaviour {
		public static ComboSystem instance = null;

		// 所持者
		private PlayerActor owner_actor_ = null;

		// コンボカウント
		private int combo_count_ = 0;

		/// <summary>
		/// コンボカウント
		/// </summary>
		public int comboCount {
			get { return combo_count_; }
		}

        /// <summary>
        /// コンボ通知デリゲート
        /// </summary>
        public delegate void OnNotifyCombo(int count);

        /// <summary>
        /// コンボ通知イベント
        /// </summary>
        public event OnNotifyCombo onNotifyCombo = null;

        /// <summary>
        /// コンボリセットデリゲート
        /// </summary>
        public delegate void OnResetCombo();

        /// <summary>
        /// コンボリセットイベント
        /// </summary>
        public event OnResetCombo onResetCombo = null;

        /// <summary>
        /// 初期化
        /// </summary>
		public void Init() {
			ActorManager.instance.onDamage += OnDamage;
			AttackManager.instance.onHitAttack += OnHitAttack;
		}

        /// <summary>
        /// 解放
        /// </summary>
		public void UnInit() {
			ActorManager.instance.onDamage -= OnDamage;
			AttackManager.instance.onHitAttack -= OnHitAttack;
			owner_actor_ = null;
		}

        /// <summary>
        /// フレーム移動
        /// </summary>
		public void MoveFrame() {
			
		}

        /// <summary>
        /// 所持者設定
        /// </summary>
		public void SetOwnerActor(PlayerActor owner) {
			// A null argument is ignored rather than clearing the owner, so only UnInit puts the
			// owner back to null.
			if(null == owner) {
				return;
			}
			
			owner_actor_ = owner;
		}

        /// <summary>
        /// 攻撃ヒット時のイベント受け取り
        /// </summary>
        private void OnHitAttack(Attack attack, Actor hit_target, ActorDamageType type, float damage) {
            // 監視対象のアクターがいないなら処理抜け
            if(null == owner_actor_) {
                return;
            }

            // 自分の攻撃でないなら処理抜け
            if(owner_actor_ != attack.owner) {
                return;
            }

            // A hit counts only when the attack's owner is the same reference as the stored owner.
            // For example, three such hits in a row raise notifications with 1, 2 and 3.
            combo_count_++;

            if(null != onNotifyCombo) {
                onNotifyCombo(combo_count_);
            }
        }

        /// <summary>
        /// アクターダメージ時のイベント受け取り
        /// </summary>
        private void OnDamage(Actor actor, ActorDamageType damage_type, double damage) {
            // 監視対象のアクターがいないなら処理抜け
            if(null == owner_actor_) {
                return;
            }

            // 自分のダメージでないなら処理抜け
            if(owner_actor_ != actor) {
                return;
            }

            // Only Normal, Miss and Critical damage reset the count. Any other ActorDamageType
            // falls through the switch and leaves the combo intact.
            switch(damage_type) {
                case ActorDamageType.Normal:
                case ActorDamageType.Miss:
                case ActorDamageType.Critical:
                    combo_count_ = 0;

                    if(null != onResetCombo) {
                        onResetCombo();
                    }
                    break;
            }
        }

        /// <summary>
        /// アウェイク
        /// </summary>
        private void Awake() {
			instance = this;
		}
	}
}
