/*
 * Turns off one condition flag on the actor in actorObject, either once delay has passed or, when
 * deactiveOnExit is set, only when the state exits. In both modes the action finishes after the
 * delay. With deactiveOnExit, the delay controls only when the action finishes, not when the
 * condition is cleared.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("ActorCondition을 비활성화 시킨다.")]
    public class DeactiveActorCondition : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("비화성화할 Condition Type")]
		public InGame.ActorConditionFlags conditionType;

		[Tooltip("비활성화를 시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("스테이트가 빠져나갈때 비활성화 해줌(딜레이 사용 안함)")]
		public bool deactiveOnExit;

		private float timer_;

        public override void Reset()
        {
			actorObject = null;
			conditionType = InGame.ActorConditionFlags.None;
			delay = null;
			deactiveOnExit = false;
        }
		
        public override void OnEnter()
        {
			if (0.001f >= delay.Value) {
				// Skipped in exit mode, so the condition is cleared only once, from OnExit.
				if (false == deactiveOnExit) {
					DoActiveActorCondition();
				}
				Finish();
            }
        }

        public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value) {
				if (false == deactiveOnExit) {
					DoActiveActorCondition();
				}
				Finish();
            }
        }

		public override void OnExit()
		{
			// This runs whenever the state exits, even if the delay was never reached.
			if (deactiveOnExit) {
				DoActiveActorCondition();
			}
			timer_ = 0.0f;
		}

		/// <summary>
		/// Passes conditionType to the actor's DeactiveCondition; a missing object or owner only
		/// logs an error.
		/// </summary>
		public void DoActiveActorCondition()
		{
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			InGame.Actor actor = actor_object.owner;
			if (null == actor) {
				LogError("null == actor");
				return;
			}

			actor.DeactiveCondition(conditionType);
		}
    }
}
