/*
 * Sends receiveEvent when a player actor's MP is at or below a fraction of its max MP, checked
 * only when that actor consumes MP. After the delay the owner must be a PlayerActor; OnConsumeMp
 * is then subscribed and compares mp with maxMp * rate on each report. A non-zero duration
 * unsubscribes and finishes after that many seconds; duration 0 waits until OnExit.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("Mp가 n%이하로 떨어졌으면 이벤트를 보낸다.")]
	public class CheckActor_LessMpRate : FsmStateAction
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
				DoCheckReceiveLessMpRate();
				check_duration_ = true;
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value && false == check_duration_)
			{
                DoCheckReceiveLessMpRate();
				check_duration_ = true;
				timer_ = 0.0f;
			}

			if (check_duration_ && 0.0f != duration.Value
				&& timer_ >= duration.Value)
			{
                InGame.ActorManager.instance.onConsumeMp -= OnConsumeMp;
                actor_ = null;
				Finish();
			}
		}

		public override void OnExit ()
		{
            InGame.ActorManager.instance.onConsumeMp -= OnConsumeMp;
            actor_ = null;
			check_duration_ = false;
			timer_ = 0.0f;
		}

		public void DoCheckReceiveLessMpRate ()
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
            
            InGame.ActorManager.instance.onConsumeMp += OnConsumeMp;
        }

        void OnConsumeMp(InGame.Actor actor, int value)
        {
            // Actors are matched by uniqueID; the consumed amount is not used.
            if (actor_ == null || actor_.uniqueID != actor.uniqueID)
                return;

			// Example: maxMp 200 and rate 0.25 give 50, so mp 50 fires and mp 51 does not. MP
			// already low on entry is only reported at the next consumption.
			float val = actor_.ability.maxMp * rate.Value;
			if (actor_.ability.mp <= val)
			{
				if (receiveEvent != null)
				{
					Fsm.Event(FsmEventTarget.Self, receiveEvent);
				}
			}
        }
	}
}
