/*
 * Reads the actor currently set as the target of the actor behind actorObject, stores the target's
 * ActorObject and sends trueEvent or falseEvent to this FSM. It runs once on entry, or on every
 * update when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Target으로 지정돈 Actor를 얻어온다.")]
	public class GetTargetActor : FsmStateAction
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
		[Tooltip("타깃이 존재 하여 얻어왔을 경우.")]
		public FsmEvent trueEvent;
		
		[Tooltip("타깃이 존재 하지 않을 때.(null)")]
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
            // A failed lookup logs an error and returns before any event, so neither event fires.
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

            InGame.Actor target_actor = owner_actor.targetActor;
			// With no target the stored variable is not cleared. With everyFrame, when a target
			// goes away the per-frame trueEvent turns into falseEvent while the old ActorObject
			// stays stored.
			if(target_actor != null)
			{
				storeActorObject.Value = target_actor.actorObject as UnityEngine.Object;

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
