/*
 * Holds back one event and later sends another to the same FSM. Event marks targetEvent as
 * pending. OnUpdate advances the timer and, once it reaches delayTime with an event pending, sends
 * notifyEvent and clears the flag. OnExit resets the timer and flags so each entry starts fresh.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("이벤트를 지연시킴.")]
	public class DelayEvent : FsmStateAction
	{
		[Tooltip("딜레이 시간이 지나면 체크를 종료한다.")]
		public bool finishReachDelayTime = true;

		[Tooltip("딜레이 시킬 이벤트")]
		[RequiredField]
		public FsmEvent targetEvent;

		[Tooltip("발생 시킬 이벤트")]
		[RequiredField]
		public FsmEvent notifyEvent;
		
		[Tooltip("딜레이 시간.")]
		[RequiredField]
		public FsmFloat delayTime;

		[Tooltip("시간 체크를 언제 할것인지(true=스테이트시작, false=이벤트온시간)")]
		public bool timerOnEnter = true;

		[Tooltip("같은 이벤트에 대해서 누적 할 것인가 여부")]
		public bool accumulateEvent = true;

		public bool everyFrame;

		private bool received_event_;
		private float timer_;
		/// <summary>
		/// True only while this action sends notifyEvent, so Event skips that send even when
		/// notifyEvent is the same event as targetEvent.
		/// </summary>
		private bool self_event_;

		public override void Reset()
		{
			targetEvent = null;
			notifyEvent = null;
			delayTime = null;
			finishReachDelayTime = true;
			timerOnEnter = true;
			accumulateEvent = true;
			everyFrame=false;
		}

		public override void OnEnter()
		{
		}

		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if((timer_ >= delayTime.Value))
			{
				if(received_event_)
				{
					self_event_ = true;
						Fsm.Event(FsmEventTarget.Self, notifyEvent);
					self_event_ = false;

					received_event_ = false;

					if(!everyFrame)
					{
						Finish();
					}
				}
				else if(finishReachDelayTime)
				{
					Finish();
				}
			}
		}

		public override void OnExit()
		{
			received_event_ = false;
			timer_ = 0;
			self_event_ = false;
		}

		public override bool Event(FsmEvent fsmEvent)
		{
			if(!self_event_ && (targetEvent == fsmEvent))
			{
				// A second targetEvent that arrives while one is already pending is refused (false
				// is returned) unless accumulateEvent is set.
				if(!received_event_ || accumulateEvent)
				{
					received_event_ = true;
					// With timerOnEnter false, each captured event restarts the delay: with
					// delayTime 2 and an event at 1.5 s, notifyEvent is sent about 3.5 s after
					// entry.
					if(!timerOnEnter)
						timer_ = 0;

					return(true);
				}
			}

			return(false);
		}
	}
}
