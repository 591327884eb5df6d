/*
 * Waits for the actor manager to report a given state event for the actor in actorObject, and
 * sends trueEvent and finishes when it arrives. Listening starts after delay. With a non-zero
 * duration, the action sends falseEvent and finishes once that time passes without a match. OnExit
 * removes the subscription and resets the actor, the flag and the timer.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("StateEvent가 발생했는지 체크합니다.")]
    public class CheckReceiveStateEvent : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("체크할 스테이트 이벤트 타입")]
		public InGame.ActorStateEventType stateEventType;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("체크 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
        
        [ActionSection("Result Event")]
		[Tooltip("체크시간동안 체크한 이벤트가 발생했을 경우")]
        public FsmEvent trueEvent;

		[Tooltip("체크시간동안 체크한 이벤트가 발생하지 않았을경우.")]
		public FsmEvent falseEvent;

        private InGame.Actor actor_;
        private bool check_duration_;
		private float timer_;

        public override void Reset()
        {
			actorObject = null;
			trueEvent = null;
        }

        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoCheckStateEvent();
                check_duration_ = true;
            }
        }

		public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			// The timer restarts after the delayed subscription, so with delay 0.5 and duration 2,
			// falseEvent comes about 2.5 seconds after entry.
			if (timer_ >= delay.Value && !check_duration_) {
				DoCheckStateEvent();
				check_duration_ = true;
				timer_ = 0.0f;
			}
			// A duration of 0 listens until the state exits and never sends falseEvent.
			if (check_duration_ && duration.Value != 0.0f) {
				if (timer_ >= duration.Value) {
					// 아무 이벤트도 발생하지 않았기때문에 끝나면서 falseEvent를 발생시킨다.
					actor_ = null;
					if (null != falseEvent) {
						Fsm.Event(FsmEventTarget.Self, falseEvent);
					}
					Finish();
				}
			}
        }

		public override void OnExit()
		{
			InGame.ActorManager.instance.onReceiveStateEvent -= OnReceiveStateEvent;
			actor_ = null;
			check_duration_ = false;
			timer_ = 0.0f;
		}

        public void DoCheckStateEvent()
        {
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			actor_ = actor_object.owner;
			if (null == actor_) {
				LogError("null == actor");
				return;
			}
			InGame.ActorManager.instance.onReceiveStateEvent += OnReceiveStateEvent;
        }

		void OnReceiveStateEvent(InGame.Actor actor, InGame.ActorStateEventType state_event) {
            // Events for other actors, and events that arrive after a result, are ignored: actor_
            // is compared first and cleared on a match.
            if (null == actor_ || actor_ != actor)
                return;

            // Other state event types are skipped, and the wait goes on.
            if (stateEventType == state_event) {
                actor_ = null;
				if (null != trueEvent) {
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}
				Finish();
            }
        }
    }
}
