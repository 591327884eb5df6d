/*
 * Stores the Transform of an actor's object in an FSM Object variable and finishes in the same
 * frame it enters.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor의 현재 좌표를 가져온다.")]
    public class GetActorTM : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[ActionSection("Result")]
		[Tooltip("Actor의 Position을 담는다.")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
        [ObjectType(typeof(Transform))]
		public FsmObject targetTM;


		public override void Reset()
		{
			actorObject = null;
			targetTM = null;
		}

		public override void OnEnter()
		{
			DoGetActorTM();
			Finish();
		}

		public override void OnUpdate()
		{
			
		}

		public void DoGetActorTM()
		{
            // A missing ActorObject or owner logs an error and leaves targetTM as it was.
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object)
            {
                LogError("null == actor_object");
                return;
            }
            InGame.Actor actor = actor_object.owner;
            if (actor == null)
            {
                LogError("null == actor");
                return;
            }

            // The Transform is taken through the owner's actorObject rather than directly from
            // actor_object, so it belongs to the object registered on the Actor.
            targetTM.Value = actor.actorObject.transform as Object;
		}
	}
}
