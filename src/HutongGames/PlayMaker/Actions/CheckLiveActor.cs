/*
 * Asks the actor manager whether the actor in actorObject is live, looking it up by the actor's
 * unique ID. It sends trueEvent when the actor is live and falseEvent when it is not. The check
 * runs once and finishes, or repeats every frame while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor가 Live상태인지 체크 한다.")]
    public class CheckLiveActor : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

        [ActionSection("Result Event")]
		[Tooltip("Actor가 이동중인 경우")]
        public FsmEvent trueEvent;

		[Tooltip("Actor가 이동중이 아닌 경우")]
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
            DoChackLiveActor();

            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            DoChackLiveActor();
        }

		public void DoChackLiveActor()
		{
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			// Without an owner there is no unique ID to look up, so only an error is logged.
			InGame.Actor actor = actor_object.owner;
			if (null == actor) {
				LogError("null == actor");
				return;
			}

			// Liveness comes from the manager's lookup by unique ID, not from a field on the
			// actor.
			bool	live_actor = InGame.ActorManager.instance.IsLiveActorByUniqueID(actor.uniqueID);
			if (live_actor) {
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
