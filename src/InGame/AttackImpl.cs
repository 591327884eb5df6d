/*
 * Represents one live attack. It ties an owning actor to a spawned AttackObject, counts down the
 * attack's lifetime and works out damage when the object reports a hit. Init must run after owner
 * and attackObject are assigned, because it hands itself to the object and records the owner's
 * attack time. MoveFrame only advances a timer and raises the destroyable flag, so removal and
 * UnInit are left to whoever polls that flag. Attacked applies the computed damage to the hit
 * actor and then raises onHitTarget with the same type and amount, while UnInit releases the
 * object and raises onDestroy.
 */
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 공격 클래스
    /// </summary>
    public class AttackImpl : Attack
    {
        /// <summary>
        /// Raised at the end of UnInit, after the attack object's own UnInit has run.
        /// </summary>
        public delegate void OnDestroy(Attack attack);

        /// <summary>
        /// hit_target is the actor that received the damage, and damage is the final value after
        /// the battle-power multiplier.
        /// </summary>
        public delegate void OnHitTarget(Attack attack, Actor hit_target, ActorDamageType type, float damage);

        public event OnHitTarget onHitTarget;
        public event OnDestroy onDestroy;

        #region 내부 변수

        private int unique_id_;
        private Actor owner_;
        private AttackObject attack_object_;
        private AttackType attack_type_;
        private float life_time_;
        private bool destroyable_;
        /// <summary>
        /// Seconds accumulated by MoveFrame and compared against life_time_; nothing in this class
        /// resets it.
        /// </summary>
        private float timer_;

        #endregion

        #region 외부 변수

        /// <summary>
        /// 고유 아이디를 알려줍니다.
        /// </summary>
        public int uniqueID
        {
            get { return unique_id_; }
            set { unique_id_ = value; }
        }

        /// <summary>
        /// 소유자 정보
        /// </summary>
        public Actor owner
        {
            get { return owner_; }
            set { owner_ = value; }
        }

        /// <summary>
        /// 어택 오브젝트
        /// </summary>
        public AttackObject attackObject
        {
            get { return attack_object_; }
            set { attack_object_ = value; }
        }

        /// <summary>
        /// 공격 타입
        /// </summary>
        public AttackType attackType
        {
            get { return attack_type_; }
            set { attack_type_ = value; }
        }

        /// <summary>
        /// 위치 정보
        /// </summary>
        public Vector3 position
        {
            // Position and rotation are local to the attack object's parent and need attackObject
            // assigned first.
            get { return attack_object_.localPosition; }
            set { attack_object_.localPosition = value; }
        }

        /// <summary>
        /// 회전 정보
        /// </summary>
        public Quaternion rotation
        {
            get { return attack_object_.localRotation; }
            set { attack_object_.localRotation = value; }
        }

        /// <summary>
        /// 공격을 유지하는 시간
        /// </summary>
        public float lifeTime
        {
            get { return life_time_; }
            set { life_time_ = value; }
        }

        /// <summary>
        /// 파괴 가능한 상태인지 알려줍니다.
        /// </summary>
        public bool isDestoryable
        {
            get { return destroyable_; }
            set { destroyable_ = value; }
        }

        #endregion

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            // 어택 오브젝트의 초기화를 호출한다.
            attack_object_.Init(this);

            // 공격시간 기록
            owner_.RecordLastAttackTime();
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
            // 어택 오브젝트의 해제를 호출한다.
            attack_object_.UnInit();

            // onDestroy 호출
            if (onDestroy != null)
                onDestroy(this);
        }
        
        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {
            attack_object_.MoveFrame();

            // With a lifeTime of 0 or less the flag is set on the very first frame, and once set
            // it stays true here.
            timer_ += Time.deltaTime;
            if(timer_ >= life_time_)
            {
                destroyable_ = true;
            }
        }

        /// <summary>
        /// 타격 결과 구하기
        /// </summary>
        /// <param name="damager"></param>
        public void Attacked(Actor damager)
        {
            // 공격자와 해당 캐릭터의 타입이 다를경우 로직 실행
            // 공격 범위 확인을 위해 실제 타입 명으로 비교할 필요가 있음.
            if (owner_.actorType != damager.actorType
                && !damager.HasCondition(ActorConditionFlags.Die))
            {
                ActorDamageType damage_type = ActorDamageType.Normal;
                ActorAbility owner_abiltiy = owner_.ability;
                ActorAbility target_abiltiy = damager.ability;

                float final_damage = 0.0f;
                // Penetration lowers the defender's defence rates. For example, penetrateRate 0.3
                // against penetrateRateDefence 0.1 gives 0.2, so a physicalDefenceRate of 0.8
                // becomes a factor of 0.6 and 100 physical power yields 60.
                float penerate_rate = owner_abiltiy.penetrateRate - target_abiltiy.penetrateRateDefence;

                float checked_physical_power = owner_abiltiy.physicalPower * (target_abiltiy.physicalDefenceRate - penerate_rate);
                float checked_magical_power = owner_abiltiy.magicalPower * (target_abiltiy.magicalDefenceRate - penerate_rate);

                // 약공격인데 대상이 무적인 경우
                if(attackType != AttackType.Strong && damager.HasCondition(ActorConditionFlags.Invincible))
                {
                    // Only weak attacks are stopped by invincibility; a Strong attack skips this
                    // and the guard branch and goes straight to the hit roll.
                    final_damage = 0.0f;
                    damage_type = ActorDamageType.Invincible;
                }
                // 약공격인데 대상이 가드중인 경우
                else if(attackType != AttackType.Strong && damager.HasCondition(ActorConditionFlags.Defence))
                {
                    // A guarded weak hit keeps 0.2 of the scaled power term, and the flat
                    // ignoreDefenceDamage minus fixedDefence is added unscaled.
                    final_damage = (checked_physical_power + checked_magical_power) * (owner_abiltiy.ignoreDefenceDamageRate - target_abiltiy.fixedDefenceRate) * 0.2f
                                    + owner_abiltiy.ignoreDefenceDamage - target_abiltiy.fixedDefence;
                    damage_type = ActorDamageType.Defence;
                }
                // 명중 성공
                else if (Random.Range(0f, 1f) <= owner_abiltiy.accuracyChance - target_abiltiy.accuracyChanceDefence)
                {
                    // 크리티컬 성공
                    if (Random.Range(0f, 1f) <= owner_abiltiy.criticalChance - target_abiltiy.criticalChanceDefence)
                    {
                        // A critical multiplies the power term by criticalPowerRate and adds
                        // criticalPower on top of the flat term.
                        final_damage = (checked_physical_power + checked_magical_power) * (owner_abiltiy.ignoreDefenceDamageRate - target_abiltiy.fixedDefenceRate) * owner_abiltiy.criticalPowerRate
                                        + owner_abiltiy.criticalPower + owner_abiltiy.ignoreDefenceDamage - target_abiltiy.fixedDefence;
                        damage_type = ActorDamageType.Critical;
                    }
                    // 일반 명중
                    else
                    {
                        final_damage = (checked_physical_power + checked_magical_power) * (owner_abiltiy.ignoreDefenceDamageRate - target_abiltiy.fixedDefenceRate)
                                        + owner_abiltiy.ignoreDefenceDamage - target_abiltiy.fixedDefence;
                        damage_type = ActorDamageType.Normal;
                    }

                }
                // 명중 실패
                else
                {
                    // A miss still deals 0.4 of the power term plus the flat term, so the result
                    // is not zero and can go negative when fixedDefence is large.
                    final_damage = (checked_physical_power + checked_magical_power) * (owner_abiltiy.ignoreDefenceDamageRate - target_abiltiy.fixedDefenceRate) * 0.4f
                                    + owner_abiltiy.ignoreDefenceDamage - target_abiltiy.fixedDefence;
                    damage_type = ActorDamageType.Miss;
                }

                // Applied after every branch, including Invincible, where a damage of 0 stays 0.
                final_damage *= GetRevisionValueOfBattlePower(owner_, damager);

                // 대미지 주기
                damager.Damage(owner_, attack_type_, damage_type, final_damage);

                // onHitTarget 호출
                if (onHitTarget != null)
                    onHitTarget(this, damager, damage_type, final_damage);
            }
        }

        /// <summary>
        /// Maps the battle-power gap, attacker minus damager, to a multiplier by finding the first
        /// threshold the gap is below. A gap of -4500 is not below -5000 but is below -4000, giving
        /// 0.5. A gap of 0 first falls below 1000, giving 1.0. A gap of 4000 or more matches no
        /// threshold and returns 2.
        /// </summary>
        public float GetRevisionValueOfBattlePower(Actor attacker, Actor damager)
        {
            double value = (attacker.battlePower - damager.battlePower);
            float[] rev = { 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 1.0f, 1.2f, 1.4f, 1.8f };
            float[] belong = { -5000f, -4000f, -3000f, -2000f, -1000f, 1000f, 2000f, 3000f, 4000f };

            for (int i = 0; i < belong.Length; i++)
            {
                if (value < belong[i])
                {
                    return rev[i];
                }
            }
            return 2;
        }
    }
}
