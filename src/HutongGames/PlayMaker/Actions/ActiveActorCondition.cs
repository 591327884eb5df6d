/*
 * Activates a condition flag on the actor behind the actorObject variable, either when the state
 * is entered or after delay seconds. It clears the flag after duration seconds, or on state exit
 * when deactiveOnExit is set; a duration of 0 keeps the flag until exit. actor_ holds the
 * activated actor so deactivation hits the same one, check_duration_ marks that activation
 * happened, and timer_ first counts the delay, then restarts to count the duration.
 */
using UnityEngine;
using System;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
	[Tooltip("ActorCondition을 활성화 시킨다.")]
	public class ActiveActorCondition : FsmStateAction {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("스테이트가 빠져나갈때 Deactive 해줌")]
		public bool deactiveOnExit = true;

		[Tooltip("화성화할 Condition Type")]
		public InGame.ActorConditionFlags conditionType;

		[Tooltip("활성화를 시작할 시간.")]
		public FsmFloat delay;
		
		[Tooltip("활성화가 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
		
		private InGame.Actor actor_;
		private bool check_duration_;
		private float timer_;

		public override void Reset() {
			actorObject = null;
			delay = null;
			duration = null;
		}

		public override void OnEnter() {
			if(0.001f >= delay.Value) {
				DoActiveActorCondition();
				check_duration_ = true;
			}
		}

		public override void OnUpdate() {
			timer_ += UnityEngine.Time.deltaTime;
			if(timer_ >= delay.Value && false == check_duration_) {
				DoActiveActorCondition();
				check_duration_ = true;
				// Restarting the timer makes duration count from activation, not from entry.
				timer_ = 0.0f;
			}

			if(true == check_duration_ && 0.0f != duration.Value && duration.Value <= timer_) {
				if(null != actor_) {
					actor_.DeactiveCondition(conditionType);
				}
				actor_ = null;
				Finish();
			}
		}

		public override void OnExit() {
			if(null != actor_ && true == deactiveOnExit) {
				actor_.DeactiveCondition(conditionType);
				actor_ = null;
			}

			check_duration_ = false;
			timer_ = 0.0f;
		}

		public void DoActiveActorCondition() {
			var actor_object = actorObject.Value as InGame.ActorObject;
			if(null == actor_object) {
				LogError("null == actor_object");
				return;
			}
			actor_ = actor_object.owner;
			if(null == actor_) {
				LogError("null == actor");
				return;
			}

			actor_.ActiveCondition(conditionType);
		}
	}
}
