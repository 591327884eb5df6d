/*
 * Drives an actor into its attack state from a PlayMaker state. OnEnter resolves the actor through
 * CacheActor, which also subscribes OnChangedAnimatorState to the actor manager's animator-state
 * event. If the actor is moving or idle, it is switched to attack when it has a target; otherwise
 * a moving actor is set to idle and the action finishes. In any other state the decision waits
 * until the animator reports idle. After attack is requested, the action finishes when the
 * animator reports the attack state, and OnExit unsubscribes and stops the actor's movement.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("EldeTec.Actor"), Tooltip("Actor를 목표 캐릭터로 Dash 시킵니다.")]
    public class AttackToTarget : FsmStateAction
    {
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
        public FsmObject actorObject;

        [Tooltip("attack state 이름")]
        public FsmString attackStateName;

        [Tooltip("Idle state 이름")]
        public FsmString idleStateName;

        [Tooltip("move state 이름")]
        public FsmString moveStateName;

        /// <summary>
        /// Actor resolved on entry; cleared once the attack state is reached or on exit, so the
        /// handler ignores later events.
        /// </summary>
        InGame.Actor actor_;
        bool wait_idle_ = false;

		public override void Reset ()
        {
            actorObject = null;
        }

        public override void OnEnter()
        {
            CacheActor();
            if (actor_ == null)
            {
                Finish();
                return;
            }

            // Only a moving or idle actor is acted on immediately.
            if (actor_.IsActiveState(moveStateName.Value) || actor_.IsActiveState(idleStateName.Value))
            {
                if (actor_.targetActor != null)
                {
                    // The action stays active; OnChangedAnimatorState finishes it when the attack
                    // state's hash arrives.
                    actor_.ChangeState(attackStateName.Value);
                }
                else
                {
                    if (actor_.IsActiveState(moveStateName.Value))
                        actor_.ChangeState(idleStateName.Value);

                    Finish();
                }
            }
            else
            {
                // Any other state defers the choice until the animator reports the idle state.
                wait_idle_ = true;
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
            InGame.ActorManager.instance.onChangedAnimatorState -= OnChangedAnimatorState;

            if (actor_ != null)
            {
                actor_.StopMove();
                actor_ = null;
            }

            wait_idle_ = false;
        }

        void CacheActor()
        {
            InGame.ActorObject actor_obj = actorObject.Value as InGame.ActorObject;
            if (null == actor_obj)
            {
                LogError("null == actor_object");
                return;
            }

            actor_ = actor_obj.owner;
            if (actor_ == null)
            {
                LogError("null == actor");
                return;
            }
            
            InGame.ActorManager.instance.onChangedAnimatorState += OnChangedAnimatorState;
        }

        void OnChangedAnimatorState(InGame.Actor actor, int name_hash)
        {
            if (actor_ == null || actor_ != actor)
                return;

            if (wait_idle_)
            {
                // Names are compared as Animator hashes, so they must match the Animator state
                // names exactly.
                if (Animator.StringToHash(idleStateName.Value) == name_hash)
                {
                    if (actor_.targetActor != null)
                    {
                        actor_.ChangeState(attackStateName.Value);
                    }
                    else
                    {
                        Finish();
                    }

                    wait_idle_ = false;
                }
            }
            else
            {
                if (Animator.StringToHash(attackStateName.Value) == name_hash)
                {
                    actor_ = null;
                    Finish();
                }
            }
        }
    }
}
