/*
 * Fires the skill of the chosen type from the skill system singleton, and then finishes. It acts
 * on entry when delay is at most 0.001, or otherwise once OnUpdate's counted frame time reaches
 * delay. OnExit clears the count.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.UI")]
    [Tooltip("지정한 스킬을 발동시킨다.")]
    public class UseSkill : FsmStateAction {
        [Tooltip("사용할 스킬 타입")]
        public Common.SkillType skillType = Common.SkillType.ComboAttack1;

        [Tooltip("체크할 딜레이 시간.")]
        public FsmFloat delay;

        private float timer_;


        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoUseSkill();
                Finish();
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;
            if (timer_ >= delay.Value) {
                DoUseSkill();
                Finish();
            }
        }

        public override void OnExit () 
        {
            timer_ = 0.0f;
        }

        private void DoUseSkill()
        {
            // When no skill of that type is found, nothing fires and the action still finishes.
            InGame.Skill skill = InGame.SkillSystem.instance.GetSkillBySkillType(skillType);
            if (null != skill) {
                skill.Execute();
            }
        }
    }
}
