/*
 * Reports whether the actor in actorObject currently has a target. It sends trueEvent when
 * targetActor is set and falseEvent when it is null. It runs once and finishes, or repeats every
 * frame while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor가 Target을 하고 있는지 검사.")]
    public class CheckTargeting : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

        [ActionSection("Result Event")]
		[Tooltip("타겟한 Actor가 있을 경우.")]
        public FsmEvent trueEvent;

		[Tooltip("타겟한 Actor가 없을 경우.")]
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
            DoCheckTargeting();

            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate()
        {
			DoCheckTargeting();
        }

		public void DoCheckTargeting()
		{
            // A missing object or owner only logs an error and sends neither event.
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

			// Only the presence of a target is tested; a target with the Die condition still
			// counts here.
			if (null != actor.targetActor) {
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
