/*
 * Compares the straight-line distance between the actor in actorObject and its target with
 * distance. It sends trueEvent when the target is within that distance and falseEvent when it is
 * farther away. A missing or dead target sends nonTargetEvent instead. The check runs once on
 * enter and finishes, or repeats each frame with everyFrame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("타겟과의 거리를 체크한다.")]
    public class CheckTargetDistance : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[RequiredField]
		[Tooltip("타깃과의 거리")]
		public FsmFloat distance;

        [ActionSection("Result Event")]
		[Tooltip("Actor가 지정한 타깃과의 거리가 이하인경우")]
        public FsmEvent trueEvent;

		[Tooltip("Actor가 지정한 타깃이의 거리가 이상인경우")]
		public FsmEvent falseEvent;

		[Tooltip("Actor의 target이 지정되지 않은경우.")]
		public FsmEvent nonTargetEvent;

        public bool everyFrame = false;

        public override void Reset()
        {
			actorObject = null;
			distance = null;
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
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			InGame.Actor actor = actor_object.owner;
			// A dead actor is handled like a missing one: an error is logged and no event is sent.
			if (null == actor || actor.HasCondition(InGame.ActorConditionFlags.Die)) {
				LogError("null == actor");
				return;
			}

			InGame.Actor target_actor = actor.targetActor;
			// A target with the Die condition counts as no target.
			if (null == target_actor || target_actor.HasCondition(InGame.ActorConditionFlags.Die)) {
				if (null != nonTargetEvent) {
					Fsm.Event(FsmEventTarget.Self, nonTargetEvent);
				}
				return;
			}

			// The bound is inclusive: with distance 5, an actor at (0,0,0) and a target at (3,0,4)
			// are exactly 5 apart and trueEvent is sent, while a target at (3,0,5) is about 5.83
			// away and falseEvent is sent.
			if (distance.Value >= Vector3.Distance(actor.position, target_actor.position)) {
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
