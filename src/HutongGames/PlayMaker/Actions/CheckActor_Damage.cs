/*
 * Listens for damage to one actor during a time window. After the delay, DoCheckReceiveDamage
 * resolves the actor and subscribes OnDamage to the actor manager's damage event. Each damage
 * report for that actor stores the damage type and amount into the optional variables and sends
 * receiveEvent. A non-zero duration ends the window and finishes the action; duration 0 keeps
 * listening until the state exits, where OnExit unsubscribes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("데미지 받음을 감지한다.")]
	public class CheckActor_Damage : FsmStateAction
	{
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
        public FsmObject actorObject;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;
		
		[Tooltip("체크가 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
		
		[ActionSection("Result Event"), Tooltip("Actor가 이벤트를 받았을 경우 발생")]
		public FsmEvent receiveEvent;
		
		[Tooltip("Actor의 DamgeType"), UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorDamageType))]
		public FsmEnum storeDamageType;
		
		[Tooltip("Actor가 받음 Damage 수치"), UIHint(UIHint.Variable)]
		public FsmFloat storeDamage;

		/// <summary>
		/// Matched by reference against the damaged actor; cleared when the window ends so later
		/// reports are ignored before OnExit unsubscribes.
		/// </summary>
		InGame.Actor actor_;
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
				DoCheckReceiveDamage();
				check_duration_ = true;
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value && false == check_duration_)
			{
				DoCheckReceiveDamage();
				check_duration_ = true;
				// From here timer_ measures the listening window instead of the delay.
				timer_ = 0.0f;
			}

			if (check_duration_ && 0.0f != duration.Value
			    && timer_ >= duration.Value)
			{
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

		public void DoCheckReceiveDamage ()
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

            InGame.ActorManager.instance.onDamage += OnDamage;
        }

        void OnDamage(InGame.Actor actor, InGame.ActorDamageType damage_type, double damage)
        {
            if (actor_ == null || actor_ != actor)
                return;

            if (storeDamageType != null)
            {
                storeDamageType.Value = damage_type;
            }

            if (storeDamage != null)
            {
                // The double amount is narrowed to float, so very large values lose precision.
                storeDamage.Value = (float)damage;
            }

            if (receiveEvent != null)
            {
				Fsm.Event(FsmEventTarget.Self, receiveEvent);
			}
		}
	}
}
