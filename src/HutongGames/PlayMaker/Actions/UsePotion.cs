/*
 * Uses the potion of the chosen consumable type from the potion system singleton, and then
 * finishes. It acts on entry when delay is at most 0.001, or otherwise once OnUpdate's counted
 * frame time reaches delay. OnExit clears the count.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.UI")]
    [Tooltip("포션을 사용한다.")]
    public class UsePotion : FsmStateAction {
        [Tooltip("사용할 포션 타입")]
        public Common.ConsumableItemType potionType;

        [Tooltip("체크할 딜레이 시간.")]
        public FsmFloat delay;

        private float timer_;


        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoUsePotion();
                Finish();
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;
            if (timer_ >= delay.Value) {
                DoUsePotion();
                Finish();
            }
        }

        public override void OnExit () 
        {
            timer_ = 0.0f;
        }

        private void DoUsePotion()
        {
            // When no potion of that type is found, nothing is used and the action still finishes.
            InGame.Potion potion = InGame.PotionSystem.instance.GetPotionByConsumableType(potionType);
            if (null != potion) {
                potion.Execute();
            }
        }
    }
}
