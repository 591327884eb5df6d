/*
 * Declares what the rest of the stage may ask or tell a fighter: identity and stats, targeting,
 * condition flags, animation state, movement, damage and recovery, and visual effects. It holds no
 * logic itself.
 */
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// A fighter in the stage (player or monster), as the combat systems, the UI and the FSM
    /// actions see it. ActorImpl implements it; its events are hooked on the Impl.
    /// </summary>
    public interface Actor
    {
        int uniqueID { get; set; }
        ActorType actorType { get; }
        string name { get; }
        GameObject controllerObject { get; }
        int level { get; set; }
        double battlePower { get; }

        ActorAbility ability { get; }
        ActorObject actorObject { get; set; }

        Actor targetActor { get; }
        float targetActorDistance { get; }
        Actor lastAttackActor { get; }

        bool isTargetedActor { get; }
        bool isAttackableTargetActor { get; }
        bool isAttackableTime { get; }
        bool isShow { get; set; }

        Vector3 forward { get; }
        Vector3 targetActorForward { get; }
        Vector3 position { get; set; }
        Quaternion rotation { get; set; }
        Vector3 centerPosition { get; }

        /// <summary>
        /// Callers can check IsConsumableMp with a cost before paying that same cost with
        /// ConsumeMp.
        /// </summary>
        bool IsConsumableMp(int mp);
        void ConsumeMp(int mp);

        /// <summary>
        /// The argument is an ActorConditionFlags value, and since that enum is [Flags] it can
        /// combine several bits.
        /// </summary>
        bool HasCondition(ActorConditionFlags condition);
        void ActiveCondition(ActorConditionFlags condition);
        void DeactiveCondition(ActorConditionFlags condition);

        void ChangeTargetActor(Actor target);
        Transform GetBoneTransform(string bone_name);

        /// <summary>
        /// The event's name is an Animator trigger, while ChangeState and IsActiveState take state
        /// names as plain strings.
        /// </summary>
        void SendStateEvent(ActorStateEventType event_type);
        void ChangeState(string state_name);
        bool IsActiveState(string state_name);

        void LookTarget(Vector3 target, float speed);
        void LookDir(Vector3 dir, float speed);
        void SetTargetTM(Transform target_tm);
        void MoveToTarget();
        void StopMove();
        void DashToTargetActor();

        /// <summary>
        /// attack_type is the strength of the blow and damage_type how it landed, such as Critical
        /// or Miss. damage is a double, while ability hp is an int.
        /// </summary>
        void Damage(Actor attacker, AttackType attack_type, ActorDamageType damage_type, double damage);
        void Kill();
        /// <summary>
        /// Each takes a rate and returns an int, like ActorAbility's methods of the same names.
        /// </summary>
        int RecoveryHpRate(float rate);
        int RecoveryMpRate(float rate);
        void RecordLastAttackTime();

        void PlayHitFlash(float stay_time, float fade_time);
        void PlayDissolve(float time);
    }
}
