/*
 * Marks an actor as not shown by setting its isShow to false, either on entry or after delay
 * seconds, and then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor를 화면에 노출되지 않게 한다.")]
	public class HideActor : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[Tooltip("ActorObject 변수")]
		public FsmFloat delay;

		private float timer_;

		public override void Reset()
		{
            actorObject = null;
			delay=null;
		}

		public override void OnEnter()
		{
			// A delay of zero or less acts in OnEnter. Otherwise OnUpdate adds scaled frame time
			// until it reaches delay.
			if(0.0f >= delay.Value)
			{
				DoDestroyActor();
				Finish();
			}
		}

		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if(timer_ >= delay.Value)
			{
				DoDestroyActor();
				Finish();
			}
		}

		public override void OnExit()
		{
			// Resetting the timer on exit makes each new entry wait the full delay again.
			timer_ = 0;
		}

		public void DoDestroyActor()
		{
            // A failed lookup logs an error, but the caller still finishes the action.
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

            actor.isShow = false;
		}
	}
}
