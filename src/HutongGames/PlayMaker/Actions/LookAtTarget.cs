/*
 * Turns an actor toward either its current target or its last attacker, after an optional delay in
 * seconds. OnEnter acts at once when delay is at most 0.001. Otherwise OnUpdate adds frame time to
 * timer_ until it reaches delay. With everyFrame set the action keeps running, and because timer_
 * is cleared only in OnExit, the actor turns again on every frame after the delay.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("지정한 Target을 바라본다.")]
    public class LookAtTarget : FsmStateAction {
        public enum ActorType {
            Target,
            LastAttacker
        };

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        [Tooltip("Actor 타입")]
        public ActorType actorType;

        [Tooltip("타깃을 바라볼 시간 ")]
        public FsmFloat delay;

        [Tooltip("Actor가 바라볼 때의 속도")]
        public FsmFloat speed;

        public bool everyFrame;

        /// <summary>
        /// Seconds counted since the state was entered. OnExit resets it so that a re-entered state
        /// waits the full delay again; with delay 0.5 at 60 frames per second the first turn
        /// happens on about the 30th update.
        /// </summary>
        private float timer_;

        public override void Reset() {
            actorObject = null;
            actorType = ActorType.Target;
            speed = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoLookAtTarget();

                if (!everyFrame) {
                    Finish();
                }
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;
            if (timer_ >= delay.Value) {
                DoLookAtTarget();
                if (!everyFrame) {
                    Finish();
                }
            }
        }

        public override void OnExit () 
        {
            timer_ = 0.0f;
        }

        public void DoLookAtTarget()
        {
            // The variable holds an ActorObject, and the game-side Actor is reached through its
            // owner. If either is missing, an error is logged and the actor does not turn.
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
                LogError("null == actor_object");

                return;
            }

            InGame.Actor actor = actor_object.owner;
            if (null == actor) {
                LogError("null == actor");

                return;
            }

            InGame.Actor target_actor = null;
            // The nested ActorType enum picks which reference of the actor is read. If neither
            // branch matches, target_actor stays null.
            if (ActorType.Target == actorType) {
                target_actor = actor.targetActor;
            }
            else if (actorType == ActorType.LastAttacker) {
                target_actor = actor.lastAttackActor;
            }

            // Nothing happens when there is no target or when the target has the Die condition, so
            // the actor never turns toward a dead actor.
            if (null != target_actor && false == target_actor.HasCondition(InGame.ActorConditionFlags.Die)) {
                actor.LookTarget(target_actor.position, speed.Value);
            }
        }
    }
}
