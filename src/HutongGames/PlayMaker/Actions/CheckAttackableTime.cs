/*
 * Sends trueEvent or falseEvent depending on whether the actor in actorObject reports that it is
 * in its attackable time. It runs once on enter and finishes, or repeats every frame from OnUpdate
 * when everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("지정한 타깃이 공격 가능 시간인지 체크.")]
    public class CheckAttackableTime : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

        [ActionSection("Result Event")]
		[Tooltip("Actor가 공격 가능 한 시간 인 경우")]
        public FsmEvent trueEvent;

		[Tooltip("Actor가 공격 불가능 한 시간 인 경우")]
		public FsmEvent falseEvent;

        public bool everyFrame = false;

        public override void Reset()
        {
			actorObject = null;
            trueEvent = null;
			falseEvent = null;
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
            // A missing object or owner only logs an error, and neither result event is sent.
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

			InGame.Actor target_actor = actor.targetActor;

			// No target is needed here; the result depends only on the actor's own
			// isAttackableTime flag.
			if (actor.isAttackableTime) {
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
