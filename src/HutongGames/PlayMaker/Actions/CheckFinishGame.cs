/*
 * Sends trueEvent or falseEvent according to the game rule's isFinishGame flag. It does this once
 * on enter, or every frame while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("게임이 끝났는지 체크한다.")]
    public class CheckFinishGame : FsmStateAction
    {
        [ActionSection("Result Event")]
		[Tooltip("게임이 끝났을 경우")]
        public FsmEvent trueEvent;

		[Tooltip("게임이 끝나지 않았을 경우")]
		public FsmEvent falseEvent;

        /// <summary>
        /// When true, the action never finishes on its own and reports the result each frame, so an
        /// event can be sent every frame.
        /// </summary>
        public bool everyFrame = false;

        public override void Reset()
        {
            trueEvent = null;
			falseEvent = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoCheckTargeting();

            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate()
        {
			DoCheckTargeting();
        }

		public void DoCheckTargeting()
		{
			// The result comes from the global game rule instance, not from any actor, so no
			// object variable is needed.
			if (InGame.InGameRule.instance.isFinishGame) {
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
