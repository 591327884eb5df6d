/*
 * Sends receiveEvent when a player actor's HP is at or below a fraction of its max HP, checked
 * only when that actor takes damage. After the delay the owner must be a PlayerActor; OnDamage is
 * then subscribed and compares hp with maxHp * rate on each damage report. A non-zero duration
 * unsubscribes and finishes after that many seconds; duration 0 waits until OnExit.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("Hp가 n%이하로 떨어졌으면 이벤트를 보낸다.")]
	public class CheckActor_LessHpRate : FsmStateAction
	{
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
        public FsmObject actorObject;

		[Tooltip("체크할 기준 값")]
		public FsmFloat rate;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("체크가 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;

		[ActionSection("Result Event"), Tooltip("Actor가 이벤트를 받았을 경우 발생")]
		public FsmEvent receiveEvent;

		InGame.PlayerActor actor_;
		bool check_duration_ = false;
		float timer_;

		public override void Reset ()
		{
			actorObject = null;
			delay = null;
			duration = null;
			receiveEvent = null;
		}

		public override void OnEnter ()
		{
			if (0.001f >= delay.Value)
			{
				DoCheckReceiveLessHpRate();
				check_duration_ = true;
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value && false == check_duration_)
			{
                DoCheckReceiveLessHpRate();
				check_duration_ = true;
				timer_ = 0.0f;
			}

			if (check_duration_ && 0.0f != duration.Value
				&& timer_ >= duration.Value)
			{
                InGame.ActorManager.instance.onDamage -= OnDamage;
				actor_ = null;
				Finish();
			}
		}

		public override void OnExit ()
		{
            InGame.ActorManager.instance.onDamage -= OnDamage;
            actor_ = null;
			check_duration_ = false;
			timer_ = 0.0f;
		}

		public void DoCheckReceiveLessHpRate ()
		{
            InGame.ActorObject actor_obj = actorObject.Value as InGame.ActorObject;
            if (null == actor_obj)
            {
                LogError("null == actor_object");
                return;
            }

            actor_ = actor_obj.owner as InGame.PlayerActor;
			if (actor_ == null)
			{
				LogError("null == actor or not PlayerActor");
				return;
			}

            InGame.ActorManager.instance.onDamage += OnDamage;
        }

        void OnDamage(InGame.Actor actor, InGame.ActorDamageType damage_type, double damage)
        {
            // Actors are matched by uniqueID, not by reference.
            if (actor_ == null || actor_.uniqueID != actor.uniqueID)
                return;

			// Example: maxHp 1000 and rate 0.3 give 300, so hp 300 fires and hp 301 does not. HP
			// already low on entry is only reported at the next hit.
			float val = actor_.ability.maxHp * rate.Value;
			if (actor_.ability.hp <= val)
			{
				if (receiveEvent != null)
				{
					Fsm.Event(FsmEventTarget.Self, receiveEvent);
				}
			}
        }
	}
}
