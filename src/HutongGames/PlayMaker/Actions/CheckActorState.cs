/*
 * Checks, after an optional delay, whether the actor's active state is stateName and sends
 * trueEvent or falseEvent. With everyFrame the check repeats on every update once the delay has
 * passed instead of finishing. A missing actor only logs an error and sends neither event.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("Actor 상태를 검사한다.")]
	public class CheckActorState : FsmStateAction
	{
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
        public FsmObject actorObject;

		[RequiredField, Tooltip("체크할 Actor State이름")]
		public FsmString stateName;

		[Tooltip("체크전 대기 시간.")]
		public FsmFloat delay;

		[ActionSection("Result Event"), Tooltip("Actor의 스테이트가 입력한 값과 맞는 경우.")]
		public FsmEvent trueEvent;

		[Tooltip("Actor의 스테이트가 입력한 값과 맞지 않는 경우.")]
		public FsmEvent falseEvent;
		public bool everyFrame;	

		float timer_;

		public override void Reset ()
		{
            actorObject = null;
			stateName = null;
			delay = null;
			trueEvent = null;
			falseEvent = null;
			everyFrame = false;
		}

		public override void OnEnter ()
		{
			// Reset here because this action has no OnExit to clear the timer.
			timer_ = 0.0f;
			if (0.0 >= delay.Value)
			{
				DoCheckActorStopped();
				// With delay 0 or less and everyFrame set, OnUpdate checks again each frame, since
				// timer_ is already at or past the delay.
				if (false == everyFrame)
				{
					Finish();
				}
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value)
			{
				DoCheckActorStopped();
				if (false == everyFrame)
				{
					Finish();
				}
			}
		}

		public void DoCheckActorStopped ()
		{
            InGame.ActorObject actor_obj = actorObject.Value as InGame.ActorObject;
            if (null == actor_obj)
            {
                LogError("null == actor_object");
                return;
            }

            InGame.Actor actor = actor_obj.owner;
            if (actor == null)
			{
				LogError("null == actor");
				return;
			}
			
			if (actor.IsActiveState(stateName.Value))
			{
				if (trueEvent != null)
				{
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}
			}
			else
			{
				if (falseEvent != null)
				{
					Fsm.Event(FsmEventTarget.Self, falseEvent);
				}
			}
		}
	}
}
