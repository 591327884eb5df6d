/*
 * Reports MP recovery of a player actor during a time window. After the delay,
 * DoCheckReceiveDamage requires the owner to be a PlayerActor and subscribes OnRecoveryMp to the
 * actor manager's MP-recovery event. Each recovery of that actor, matched by uniqueID, stores the
 * recovered amount into storeRecoveryValue if set and sends receiveEvent. A non-zero duration
 * unsubscribes and finishes after that many seconds; duration 0 waits until OnExit.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("Mp가 회복했는지 검사한다.")]
	public class CheckActor_RecoveryMp : FsmStateAction
	{
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
        public FsmObject actorObject;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("체크가 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;

		[ActionSection("Result Event"), Tooltip("Actor가 이벤트를 받았을 경우 발생")]
		public FsmEvent receiveEvent;

		[Tooltip("회복량"), UIHint(UIHint.Variable)]
		public FsmFloat storeRecoveryValue;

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
				// Restarting timer_ makes the duration count from the subscription.
				timer_ = 0.0f;
			}

			if (check_duration_ && 0.0f != duration.Value
				&& timer_ >= duration.Value)
			{
                InGame.ActorManager.instance.onRecoveryMp -= OnRecoveryMp;
                // Clearing actor_ makes any late report return early.
                actor_ = null;
                Finish();
			}
		}

		public override void OnExit ()
		{
            InGame.ActorManager.instance.onRecoveryMp -= OnRecoveryMp;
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

            actor_ = actor_obj.owner as InGame.PlayerActor;
            if (actor_ == null)
			{
				LogError("null == actor or not PlayerActor");
				return;
			}
            InGame.ActorManager.instance.onRecoveryMp += OnRecoveryMp;
        }

        void OnRecoveryMp(InGame.Actor actor, int value)
        {
            if (actor_ == null || actor_.uniqueID != actor.uniqueID)
                return;

            if (storeRecoveryValue != null)
			{
                // The integer amount is stored in a float variable.
                storeRecoveryValue.Value = value;
			}

			if (receiveEvent != null)
			{
				Fsm.Event(FsmEventTarget.Self, receiveEvent);
			}
        }
	}
}
