/*
 * After an optional delay, waits for the actor in actorObject to enter the animator state named by
 * stateName, then sends trueEvent and finishes. If checkCurrentState is set and the actor is
 * already in that state, the result is sent at once. Otherwise the action subscribes to the actor
 * manager's animator state change callback and compares hashed state names. A non-zero duration
 * ends the wait with no event, and OnExit unsubscribes and clears the timer and flags so the
 * action can be entered again.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor 상태를 검사한다.")]
    public class CheckChangedActorState : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("체크할 스테이드")]
		public FsmString stateName;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("체크 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
        
        [ActionSection("Result Event")]
		[Tooltip("Actor의 스테이트가 입력한 값과 맞는 경우.")]
        public FsmEvent trueEvent;

        /// <summary>
        /// The actor being watched. It is cleared once a result or a timeout happens, so later
        /// callbacks are ignored.
        /// </summary>
        private InGame.Actor actor_;
        /// <summary>
        /// Set once the check has run; from then on timer_ measures the duration instead of the
        /// delay.
        /// </summary>
        private bool check_duration_;
		private float timer_;

		[Tooltip("결과 이벤트를 받을때 현재가 이미 그 상태인지 체크")]
		public FsmBool checkCurrentState = true;

        public override void Reset()
        {
			actorObject = null;
			stateName = null;
			trueEvent = null;
        }

        public override void OnEnter()
        {
            // A delay of 0.001 seconds or less checks immediately, and OnUpdate skips the delay
            // phase because check_duration_ is already true.
            if (0.001f >= delay.Value) {
                DoCheckChangedActorStopped();
                check_duration_ = true;
            }
        }

		public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			// The timer restarts after the delayed check, so with delay 1 and duration 2 the wait
			// ends about 3 seconds after entry.
			if (timer_ >= delay.Value && !check_duration_) {
				DoCheckChangedActorStopped();
				check_duration_ = true;
				timer_ = 0.0f;
			}
			// A duration of 0 means the wait has no time limit.
			if (check_duration_ && duration.Value != 0.0f) {
				if (timer_ >= duration.Value) {
					// 아무 이벤트도 발생하지 않고 끝난다.
					actor_ = null;
					Finish();
				}
			}
        }

		public override void OnExit()
		{
			InGame.ActorManager.instance.onChangedAnimatorState -= OnChangedAnimatorState;
			actor_ = null;
			check_duration_ = false;
			timer_ = 0.0f;
		}

        public void DoCheckChangedActorStopped()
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

			if (checkCurrentState.Value && actor_.IsActiveState(stateName.Value)) {
				if (null != trueEvent) {
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}
				Finish();
				return;
			}

			// The subscription is undone only in OnExit.
			InGame.ActorManager.instance.onChangedAnimatorState += OnChangedAnimatorState;
        }

        void OnChangedAnimatorState(InGame.Actor actor, int name_hash)
        {
            if (null == actor_ || actor_ != actor)
                return;

            // The callback passes a hash, so the configured name is hashed with
            // Animator.StringToHash before comparing.
            if (Animator.StringToHash(stateName.Value) == name_hash) {
                actor_ = null;
				if (null != trueEvent) {
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}
				Finish();
            }
        }
    }
}
