/*
 * Forces an actor into stateName after a delay, bypassing the FSM's own events. Without
 * recvResultEvent the action finishes right after the change. With it, DoChangeActorState
 * subscribes to the actor manager's animator-state event, and the action sends trueEvent and
 * finishes when the animator reports waitStateName for that actor. If resultTimeout seconds pass
 * first, it sends falseEvent and finishes instead.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("Actor에 State를 강제로 바꾼다.(Event와 상관없이)")]
	public class ChangeActorState : FsmStateAction
	{
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("바꿀 state 이름")]
		public FsmString stateName;

		[RequiredField, Tooltip("대기 시간")]
		public FsmFloat delay;

		[Tooltip("결과 이벤트를 받는다.")]
		public FsmBool recvResultEvent = false;

		[Tooltip("기다릴 스테이드")]
		public FsmString waitStateName;

		/// <summary>
		/// Whole seconds compared with the float timer; 0 waits for the result state without limit.
		/// </summary>
		[Tooltip("실패까지 기다리는 시간")]
		public FsmInt resultTimeout = 1;

		[ActionSection("Result Event"), Tooltip("성공적으로 스테이트가 변경되었을 경우.")]
		public FsmEvent trueEvent;

		[Tooltip("스테이트 변경이 실패 하였을 경우.")]
		public FsmEvent falseEvent;

		InGame.Actor actor_;
		bool check_timeout_ = false;
		float timer_;

		public override void Reset ()
		{
            actorObject = null;
			stateName = null;
			delay = null;
			waitStateName = string.Empty;
			recvResultEvent = false;
			resultTimeout = 1;
			trueEvent = null;
			falseEvent = null;
		}

		public override void OnEnter ()
		{
			// A delay of 0 or below acts at once; there is no 0.001 tolerance here.
			if (0.0 >= delay.Value)
			{
				DoChangeActorState();
				
				if (false == recvResultEvent.Value)
				{
					Finish();
				}

				check_timeout_ = true;
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value && false == check_timeout_)
			{
				DoChangeActorState();

				if (false == recvResultEvent.Value)
				{
					Finish();
				}

				check_timeout_ = true;
				// The timeout counts from the state change: delay 1 and resultTimeout 1 put the
				// change near 1 s and falseEvent near 2 s.
				timer_ = 0.0f;
			}

			// With recvResultEvent set this also runs when no actor was found, so a missing actor
			// ends as a false result.
			if (0 != resultTimeout.Value 
				&& check_timeout_
				&& timer_ >= resultTimeout.Value)
			{
				if (falseEvent != null)
				{
					Fsm.Event(FsmEventTarget.Self, falseEvent);
				}

				Finish();
			}
		}

		public override void OnExit()
		{
			InGame.ActorManager.instance.onChangedAnimatorState -= OnChangedAnimatorState;
			actor_ = null;
			check_timeout_ = false;
			timer_ = 0.0f;
		}

		void DoChangeActorState()
		{
            InGame.ActorObject actor_obj = actorObject.Value as InGame.ActorObject;
            if (null == actor_obj)
            {
                LogError("null == actor_object");
                return;
            }

            actor_ = actor_obj.owner;
            if (actor_ == null)
			{
				LogError("null == actor");
				return;
			}

            if (recvResultEvent.Value)
            {
                // Subscribing before ChangeState lets the handler see an animator change reported
                // during that call.
                InGame.ActorManager.instance.onChangedAnimatorState += OnChangedAnimatorState;
            }

            actor_.ChangeState(stateName.Value);
		}

		void OnChangedAnimatorState (InGame.Actor actor, int name_hash)
		{
			if (actor_ == null || actor_ != actor)
				return;

			if (Animator.StringToHash(waitStateName.Value) == name_hash)
			{
				actor_ = null;

				if (trueEvent != null)
				{
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}

				Finish();
			}
		}
	}
}
