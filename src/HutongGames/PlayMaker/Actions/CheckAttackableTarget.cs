/*
 * Sends one of three events to its own FSM, based on whether the actor in actorObject has a target
 * and whether that actor reports the target as attackable. OnEnter runs the check once and
 * finishes. When everyFrame is set, OnUpdate repeats the check, so an event can be sent on every
 * frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("지정한 타깃이 공격 가능 범위에 왔는지 체크.")]
    public class CheckAttackableTarget : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

        [ActionSection("Result Event")]
		[Tooltip("Actor가 지정한 타깃이 공격 가능 한 경우")]
        public FsmEvent trueEvent;

		[Tooltip("Actor가 지정한 타깃이 공격이 불가능 한 경우.")]
		public FsmEvent falseEvent;

		[Tooltip("Actor의 target이 지정되지 않은경우.")]
		public FsmEvent nonTargetEvent;

        /// <summary>
        /// When true, OnEnter does not finish the action, so the check keeps running from OnUpdate.
        /// </summary>
        public bool everyFrame = false;

        public override void Reset()
        {
			actorObject = null;
            trueEvent = null;
			falseEvent = null;
			nonTargetEvent = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoCheckAttackable();

            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            DoCheckAttackable();
        }

		public void DoCheckAttackable()
		{
            // A missing or wrongly typed object, or a missing owner, only logs an error and sends
            // no event.
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			InGame.Actor actor = actor_object.owner;
			if (null == actor) {
				LogError("null == actor");
				return;
			}

			// A missing target is checked before attackability; if nonTargetEvent is not set,
			// nothing is sent.
			InGame.Actor target_actor = actor.targetActor;
			if (null == target_actor) {
				if (null != nonTargetEvent) {
					Fsm.Event(FsmEventTarget.Self, nonTargetEvent);
				}
				return;
			}

			// The actor itself decides whether the target is attackable; this action only maps
			// that flag onto trueEvent or falseEvent.
			if (actor.isAttackableTargetActor) {
				if (null != trueEvent) {
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}
			} else {
				if (null != falseEvent) {
					Fsm.Event(FsmEventTarget.Self, falseEvent);
				}
			}
		}
    }
}
