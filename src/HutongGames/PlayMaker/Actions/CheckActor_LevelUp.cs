/*
 * Reports level-ups of a player actor during a time window. After the delay, DoCheckReceiveLevelUp
 * requires the owner to be a PlayerActor and subscribes OnLevelUp to the actor manager's level-up
 * event. Each level-up of that actor, matched by uniqueID, stores the previous level and the
 * actor's current level into the optional variables, then sends receiveEvent. A non-zero duration
 * unsubscribes and finishes after that many seconds; duration 0 waits until the state exits.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("데미지 받음을 감지한다.")]
	public class CheckActor_LevelUp : FsmStateAction
	{
        [RequiredField, UIHint(UIHint.Variable), ObjectType(typeof(InGame.ActorObject)), Tooltip("ActorObject 변수")]
        public FsmObject actorObject;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("체크가 지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;

		[ActionSection("Result Event"), Tooltip("Actor가 이벤트를 받았을 경우 발생")]
		public FsmEvent receiveEvent;
		
		[Tooltip("Actor의 레벨업 하기 전 레벨"), UIHint(UIHint.Variable)]
		public FsmInt storePrevLevel;
		
		[Tooltip("Actor의 현재 레벨"), UIHint(UIHint.Variable)]
		public FsmInt storeCurrLevel;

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
				DoCheckReceiveLevelUp();
				check_duration_ = true;
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value && false == check_duration_)
			{
				DoCheckReceiveLevelUp();
				check_duration_ = true;
				// Restarting timer_ makes the duration count from the subscription.
				timer_ = 0.0f;
			}

			if (check_duration_ && 0.0f != duration.Value
				&& timer_ >= duration.Value)
			{
                InGame.ActorManager.instance.onPlayerLevelUp -= OnLevelUp;
                // Unsubscribing here as well as in OnExit stops reports between the window ending
                // and the state exiting.
                actor_ = null;
				Finish();
			}
		}

		public override void OnExit ()
		{
            InGame.ActorManager.instance.onPlayerLevelUp -= OnLevelUp;
            actor_ = null;
			check_duration_ = false;
			timer_ = 0.0f;
		}

		public void DoCheckReceiveLevelUp ()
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
            InGame.ActorManager.instance.onPlayerLevelUp += OnLevelUp;
        }

		void OnLevelUp(InGame.PlayerActor actor, int prev_level)
		{
			if (actor_ == null || actor_.uniqueID != actor.uniqueID)
				return;

			if (storePrevLevel != null)
            {
                storePrevLevel.Value = prev_level;
            }

			if (storeCurrLevel != null)
            {
                // Read from the actor when the event is handled; only the previous level comes
                // with the event.
                storeCurrLevel.Value = actor_.level;
            }

			if (receiveEvent != null)
            {
				Fsm.Event(FsmEventTarget.Self, receiveEvent);
			}
		}
	}
}
