/*
 * After an optional delay, compares the monster type of the actor in actorObject with monsterType.
 * It sends trueEvent on a match and falseEvent otherwise, and sends nonMonsterEvent when the
 * object is not a monster actor object. Once the delay has passed, the check runs once and
 * finishes, or runs every frame while everyFrame is set. OnExit clears the timer, so a later entry
 * waits the full delay again.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
	[Tooltip("현재 Actor의 Type을 검사.")]
    public class CheckMonsterType : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[Tooltip("검사 할것 몬스터 타입")]
        public Common.MonsterType monsterType;

		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

        [ActionSection("Result Event")]
		[Tooltip("현재 타입과 같을경우")]
        public FsmEvent trueEvent;

		[Tooltip("현재 타입과 다를경우")]
		public FsmEvent falseEvent;

		[Tooltip("몬스터가 아닐경우")]
		public FsmEvent nonMonsterEvent;

        public bool everyFrame = false;

		private float timer_;
        public override void OnEnter()
        {
			// Delays of 0.001 seconds or less check at once. With everyFrame set, OnUpdate also
			// checks from the first frame, because the timer already exceeds the delay.
			if (0.001f >= delay.Value) {
                DoCheckMonsterType();

				if (!everyFrame) {
					Finish();
				}
            }
        }

        public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value) {
                DoCheckMonsterType();

				if (!everyFrame) {
					Finish();
				}
            }
        }

		public override void OnExit()
		{
			timer_ = 0.0f;
		}

		private void DoCheckMonsterType()
		{
            // Any value that is not a monster actor object, including an empty variable, goes to
            // nonMonsterEvent instead of logging an error.
            InGame.MonsterActorObject	monster_actor_object = actorObject.Value as InGame.MonsterActorObject;
            if (null == monster_actor_object) {
				if (null != nonMonsterEvent) {
					Fsm.Event(FsmEventTarget.Self, nonMonsterEvent);
				}
				return;
            }

			InGame.MonsterActor	monster_actor = monster_actor_object.monsterOwner;
			if (null == monster_actor) {
				LogError("null == actor");
				return;
			}

			if (monster_actor.monsterType == monsterType) {
				if (null != trueEvent) {
					Fsm.Event(FsmEventTarget.Self, trueEvent);
				}
			} else {
				if (null != falseEvent) {
					Fsm.Event(FsmEventTarget.Self, falseEvent);
				}
			}
		}
    }
}
