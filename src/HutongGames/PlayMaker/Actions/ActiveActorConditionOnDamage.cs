/*
 * Subscribes to ActorManager.instance.onDamage on state entry, and on the first damage event for
 * the actor behind actorObject, activates a condition flag on that actor. The flag is cleared
 * after duration seconds, or on exit when deactiveOnExit is set; a duration of 0 keeps it until
 * exit. OnExit always unsubscribes, and actor_ also decides which damage events count.
 */
using UnityEngine;
using System;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
	[Tooltip("ActorEvent가 발생하면 ActorCondition을 활성화 시킨다.")]
	public class ActiveActorConditionOnDamage : FsmStateAction {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("스테이트가 빠져나갈때 Deactive 해줌")]
		public bool deactiveOnExit = true;

		[Tooltip("화성화할 Condition Type")]
		public InGame.ActorConditionFlags conditionType;

		[Tooltip("활성화가 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
		
		private InGame.Actor actor_;
		private bool check_duration_;
		private float timer_;

		public override void Reset() {
			actorObject = null;
			duration = null;
		}

		public override void OnEnter() {
			DoRegisterOnDamage();
		}

		public override void OnUpdate() {
			timer_ += UnityEngine.Time.deltaTime;
			// timer_ is reset on the activating hit, so duration counts from the hit.
			if(true == check_duration_ && 0.0f != duration.Value && duration.Value <= timer_) {
				actor_.DeactiveCondition(conditionType);
				// With actor_ cleared, damage events that still arrive before OnExit unsubscribes
				// are ignored.
				actor_ = null;
				Finish();
			}
		}

		public override void OnExit() {
			InGame.ActorManager.instance.onDamage -= OnDamage;

			if(null != actor_) {
				if(true == deactiveOnExit) {
					actor_.DeactiveCondition(conditionType);
				}
				actor_ = null;
			}

			timer_ = 0.0f;
			check_duration_ = false;
		}

		public void DoRegisterOnDamage() {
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
			InGame.ActorManager.instance.onDamage += OnDamage;
		}

		private void OnDamage(InGame.Actor actor, InGame.ActorDamageType damage_type, double damage) {
			if(null == actor_ || actor_ != actor) {
				return;
			}

			// Only the first hit activates; later hits neither reactivate the condition nor
			// restart the timer.
			if(false == check_duration_) {
				actor_.ActiveCondition(conditionType);
				timer_ = 0.0f;
				check_duration_ = true;
			}
		}
	}
}
