/*
 * Reads the last actor that attacked the actor behind actorObject, stores that attacker's
 * ActorObject and signals the outcome with trueEvent or falseEvent. It runs once on entry and
 * finishes, or repeats on each update when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("마지막으로 공격한 Actor를 가져온다")]
	public class GetLastAttackerActor : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        [ActionSection("Result")]
		[Tooltip("ActorObject를 저장 할 변수")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		public FsmObject storeActorObject;

		[ActionSection("Result Event")]
		[Tooltip("공격자가 존재 하여 얻어왔을 경우.")]
		public FsmEvent trueEvent;
		
		[Tooltip("공격자가 존재 하지 않을 때.(null)")]
		public FsmEvent falseEvent;

		public bool everyFrame;

		public override void Reset()
		{
			actorObject = null;
			storeActorObject=null;
			trueEvent = null;
			falseEvent = null;
			everyFrame=false;
		}

		public override void OnEnter()
		{
			DoSetTargetActor();
			if(!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoSetTargetActor();
		}

		public void DoSetTargetActor()
		{
            // A missing ActorObject or owner logs an error and returns before either event is
            // sent, so the FSM gets no signal in that case.
            InGame.ActorObject owner_actor_object = actorObject.Value as InGame.ActorObject;
            if (null == owner_actor_object)
            {
                LogError("null == actor_object");
                return;
            }
            InGame.Actor owner_actor = owner_actor_object.owner;
            if (owner_actor == null)
            {
                LogError("null == actor");
                return;
            }

            InGame.Actor last_attack_actor = owner_actor.lastAttackActor;
			// When there is no last attacker, storeActorObject keeps its previous value, and only
			// falseEvent shows that this value is stale.
			if(last_attack_actor != null)
			{
				storeActorObject.Value = last_attack_actor.actorObject as UnityEngine.Object;

				if(trueEvent != null)
					Fsm.Event(FsmEventTarget.Self, trueEvent);
			}
			else
			{
				if(falseEvent != null)
					Fsm.Event(FsmEventTarget.Self, falseEvent);
			}
		}
	}
}
