/*
 * Makes an actor turn toward whoever last hit it. After delay seconds the action subscribes to
 * ActorManager's shared onDamage callback and filters the calls down to its own actor. It turns
 * toward that actor's last attacker if the attacker is alive, and finishes after the first hit
 * unless everyTime is set. OnExit unsubscribes and clears the state.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("공격을 받으면 공격자를 바라본다.")]
	public class LookAtAttackerOnDamage : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[Tooltip("타깃을 바라볼 시간 ")]
		public FsmFloat delay;

		[Tooltip("Actor가 바라볼 때의 속도")]
		public FsmFloat speed;

		[Tooltip("이벤트가 올때마다 바라본다.")]
		public bool everyTime=true;

		private InGame.Actor actor_;
		/// <summary>
		/// Set once registration has run, so OnUpdate does not add the handler again each frame;
		/// otherwise a single hit would call OnDamage several times.
		/// </summary>
		private bool wait_damage_event_;
		private float timer_;

		public override void Reset()
		{
			actorObject = null;
			speed=null;
		}

		public override void OnEnter()
		{
			if(0.001f >= delay.Value)
			{
			    DoRegisterOnDamage();
                wait_damage_event_ = true;
			}
		}

		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if(timer_ >= delay.Value && !wait_damage_event_)
			{
				DoRegisterOnDamage();
                wait_damage_event_ = true;
			}
		}

		public override void OnExit()
		{
			InGame.ActorManager.instance.onDamage -= this.OnDamage;
			actor_ = null;
			wait_damage_event_ = false;
			timer_ = 0;
		}

		public void DoRegisterOnDamage()
		{
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object)
            {
                LogError("null == actor_object");
                return;
            }
            actor_ = actor_object.owner;
            if (actor_ == null)
            {
                LogError("null == actor");
                return;
            }
			
			InGame.ActorManager.instance.onDamage += this.OnDamage;
		}

        void OnDamage(InGame.Actor actor, InGame.ActorDamageType damage_type, double damage)
        {
			// onDamage reports damage for every actor, so calls for other actors are ignored, as
			// are all calls once actor_ has been cleared.
			if(actor_ == null || actor_ != actor)
				return;
			
			InGame.Actor attack_actor = actor_.lastAttackActor;
			if(attack_actor != null  && !attack_actor.HasCondition(InGame.ActorConditionFlags.Die))
			{
				actor_.LookTarget(attack_actor.position, speed.Value);
			}
			
			if(!everyTime)
			{
				actor_ = null;
				Finish();
			}
        }
	}
}
