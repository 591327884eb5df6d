/*
 * Copies the position reported by the actor that owns the given ActorObject into a Vector3
 * variable. It runs once, or on every update when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor의 현재 좌표를 가져온다.")]
	public class GetActorPosition : FsmStateAction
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
		public FsmVector3 storePosition;
		
		public bool everyFrame;


		public override void Reset()
		{
			actorObject = null;
			storePosition=null;
			everyFrame=false;
		}

		public override void OnEnter()
		{
			DoGetPosition();
			if(!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoGetPosition();
		}

		public void DoGetPosition()
		{
            // If either lookup fails, an error is logged and the method returns, so the stored
            // position keeps its last value. With everyFrame the error repeats each frame.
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
			
			// The value comes from the Actor itself, not from a Transform read here.
			storePosition.Value = actor.position;
		}
	}
}
