/*
 * Looks up another live actor of actorType relative to the actor in actorObject, stores its
 * ActorObject and sends trueEvent or falseEvent to this FSM. OnEnter runs the search once and
 * finishes unless everyFrame is set. With everyFrame, OnUpdate repeats the search and an event is
 * sent on every run.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor를 찾는다.")]
	public class FindActor : FsmStateAction
	{
		public enum FindType
		{
			Near,
			Range,
			Random,
		}

		[Tooltip("Actor 형식")]
		public InGame.ActorType actorType = InGame.ActorType.Monster;

		[Tooltip("검색 방법")]
		public FindType findType = FindType.Near;

        [Tooltip("ActorObject 변수")]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[ActionSection("Result")]
		[Tooltip("검색 된 Actor")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		public FsmObject storeTargetActorObject;
		
		[ActionSection("Result Event")]
		[Tooltip("몬스터는 찾았을 경우")]
		public FsmEvent trueEvent;
		
		[Tooltip("몬스터는 못 찾았을 경우")]
		public FsmEvent falseEvent;

		public bool everyFrame;

		public override void Reset()
		{
			actorType = InGame.ActorType.Monster;
			findType = FindType.Near;
            actorObject = null;
			storeTargetActorObject = null;
			trueEvent = null;
			falseEvent = null;
			everyFrame=false;
		}

		public override void OnEnter()
		{
			DoFindActor();
			if(!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoFindActor();
		}

		private void DoFindActor()
		{
            // The owner is resolved in two guarded steps, so an unset variable or an ActorObject
            // without an owner just leaves owner_actor null.
            InGame.ActorObject owner_actor_object = null;
            InGame.Actor owner_actor = null;
            if (null != actorObject)
            {
                owner_actor_object = actorObject.Value as InGame.ActorObject;
            }
            if (null != owner_actor_object)
            {
                owner_actor = owner_actor_object.owner;
            }

			InGame.Actor target_actor = null;
			// Every mode needs a live owner: when owner_actor is null or has the Die condition,
			// target_actor stays null and falseEvent is sent. Random ignores the owner's position
			// and only needs the owner to be alive.
			switch (findType)
			{
				case FindType.Near:
                    if((null != owner_actor) && !owner_actor.HasCondition(InGame.ActorConditionFlags.Die))
					    target_actor = InGame.ActorManager.instance.FindNearLiveActorByPosition(actorType, owner_actor.position);
					break;
				case FindType.Range:
                    // Range limits the nearest-actor search to the owner's own perceptionRange
                    // ability.
                    if((null != owner_actor) && !owner_actor.HasCondition(InGame.ActorConditionFlags.Die))
                        target_actor = InGame.ActorManager.instance.FindNearLiveActorInRange(actorType, owner_actor.position, owner_actor.ability.perceptionRange);
					break;
				case FindType.Random:
                    if ((null != owner_actor) && !owner_actor.HasCondition(InGame.ActorConditionFlags.Die))
					    target_actor = InGame.ActorManager.instance.FindLiveActorByRandom(actorType);
					break;
			}

			// When nothing is found, storeTargetActorObject keeps whatever it held before, and
			// only the event tells the two cases apart.
			if(target_actor != null)
			{
				storeTargetActorObject.Value = target_actor.actorObject as Object;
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
