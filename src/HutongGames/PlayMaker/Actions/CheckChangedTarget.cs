/*
 * Watches the actor in actorObject for target changes reported through the actor manager's
 * onTargeting callback. On each change it sends trueEvent and can store the new target's
 * ActorObject. Watching starts after delay; with a non-zero duration it stops with no event once
 * that time has passed, and with duration 0 it lasts until the state exits. trueEvent does not
 * finish the action, so it can fire several times while the state stays active. OnExit
 * unsubscribes and resets the timer, the flag and the actor.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("타깃이 바뀌었는지 검사.")]
    public class CheckChangedTarget : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("체크 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
        
        [ActionSection("Result Event")]
		[Tooltip("Actor의 Target이 변경된 경우.")]
        public FsmEvent trueEvent;

        /// <summary>
        /// Reset sets this to false, while the field initializer sets it to true.
        /// </summary>
        [Tooltip("Actor의 Target이 null값(없을경우) 이벤트를 발생하지 않습니다.")]
		public bool ignoreNonTarget = true;

		[Tooltip("Actor의 Target이 지정되지 않은경우.")]
        public FsmEvent nonTargetEvent;

		[Tooltip("바뀐 타겟 엑터")]
        [UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
        public FsmObject storeTargetActorObject;

		/// <summary>
		/// The watched actor; the callback ignores every other actor, and ignores all calls once
		/// this is null.
		/// </summary>
		private InGame.Actor actor_;
		private bool check_duration_;
		private float timer_;

        public override void Reset()
        {
			actorObject = null;
			trueEvent = null;
			nonTargetEvent = null;
			ignoreNonTarget = false;
        }

        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoCheckChangedTarget();
                check_duration_ = true;
            }
        }

        public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			// The timer restarts after the delayed check, so the duration is counted from when
			// watching begins.
			if (timer_ >= delay.Value && !check_duration_) {
				DoCheckChangedTarget();
				check_duration_ = true;
				timer_ = 0.0f;
			}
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
			InGame.ActorManager.instance.onTargeting -= OnChangedTarget;
			actor_ = null;
			check_duration_ = false;
			timer_ = 0.0f;
        }

        void DoCheckChangedTarget()
        {
			InGame.ActorObject	actor_obect = actorObject.Value as InGame.ActorObject;
			if (null == actor_obect) {
				LogError("null == actor_obect");
				return;
			}

			actor_ = actor_obect.owner;
			if (null == actor_) {
				LogError("null == actor");
				return;
			}

			// The subscription happens before the no-target test, so the action keeps listening
			// even after nonTargetEvent is sent.
			InGame.ActorManager.instance.onTargeting += OnChangedTarget;

			if (null == actor_.targetActor) {
				if (null != nonTargetEvent) {
					Fsm.Event(FsmEventTarget.Self, nonTargetEvent);
				}
			}
        }

        public void OnChangedTarget(InGame.Actor actor, InGame.Actor target)
        {
			if (null == actor_ || actor_ != actor)
				return;

			// With ignoreNonTarget false, losing the target also sends trueEvent, but
			// storeTargetActorObject keeps its previous value.
			if (ignoreNonTarget && null == target) {
				return;
			}

			if (null != storeTargetActorObject && null != target) {
				storeTargetActorObject.Value = target.actorObject;
			}

			if (null != trueEvent) {
				Fsm.Event(FsmEventTarget.Self, trueEvent);
			}
        }
    }
}
