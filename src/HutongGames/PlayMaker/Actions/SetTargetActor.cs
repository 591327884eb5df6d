/*
 * Sets or clears an actor's target from another ActorObject variable and reports the outcome
 * through events. An ActorObject with an owner becomes the target and fires trueEvent. An empty
 * variable clears the target with ChangeTargetActor(null) and fires falseEvent. With everyFrame
 * set, the assignment and the event repeat on each update.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor에 TargetActor를 지정한다.")]
    public class SetTargetActor : FsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        /// <summary>
        /// Not required, because leaving it empty is how the target gets cleared.
        /// </summary>
        [UIHint(UIHint.Variable)]
        [Tooltip("Target ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject targetActorObject;

        [ActionSection("Result Event")]

        [Tooltip("존재하는 타깃을 지정 했을때.")]
        public FsmEvent trueEvent;

        [Tooltip("존재하지 않는 타깃을 지정 했을때.(null)")]
        public FsmEvent falseEvent;

        public bool everyFrame;

        public override void Reset() {
            actorObject = null;
            targetActorObject = null;
            trueEvent = null;
            falseEvent = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoSetTargetActor();

            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate () 
        {
            DoSetTargetActor();
        }

        public void DoSetTargetActor()
        {
            // The acting actor must exist. Otherwise an error is logged and neither event is sent.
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

            InGame.ActorObject target_actor_object = targetActorObject.Value as InGame.ActorObject;

            // An ActorObject whose owner is null matches neither case. The target is left as it
            // was and no event fires.
            if (null != target_actor_object) {
                InGame.Actor target_actor = target_actor_object.owner;

                if (null != target_actor) {
                    actor.ChangeTargetActor(target_actor);

                    if (null != trueEvent) {
                        Fsm.Event(FsmEventTarget.Self, trueEvent);
                    }
                }
            }
            else {
                actor.ChangeTargetActor(null);

                if (null != falseEvent) {
                    Fsm.Event(FsmEventTarget.Self, falseEvent);
                }
            }
        }
    }
}
