/*
 * Calls Kill on the actor behind actorObject, either in OnEnter when delay is zero or less, or
 * after delay seconds of scaled time in OnUpdate, and then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor를 Die산태로 만든다. 화면에 그려지지만 전투 불가.")]
	public class KillActor : FsmStateAction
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
			if(0.0f >= delay.Value)
			{
				DoKillActor();
				Finish();
			}
		}

		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if(timer_ >= delay.Value)
			{
				DoKillActor();
				Finish();
			}
		}

		public override void OnExit()
		{
			// Clearing the timer on exit means a later entry counts the delay from zero again.
			timer_ = 0;
		}

		public void DoKillActor()
		{
            // With no ActorObject or owner, an error is logged and Finish still follows, so the
            // state does not wait.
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

            actor.Kill();
		}
	}
}
