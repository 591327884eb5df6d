/*
 * Highlights the slot a skill occupies. Every slot is first un-highlighted, then the skill's slot
 * number picks the one slot to show with its icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OutGame.UI
{
    public class Skill_SkillStatusSkillSlotListUI : Utility.MonoObject
    {
        [UnityEngine.SerializeField]
        bool auto_setting_;

        [UnityEngine.SerializeField]
        List<Skill_SkillStatusSkillSlotUI> slot_ui_list_ = new List<Skill_SkillStatusSkillSlotUI>();

        public void Init(Common.SkillInfo info)
        {
            DeactiveSlotAll();

            // slotNumber is treated as 1-based and clamped at 0. For example, 3 gives index 2, and
            // 0 or a negative number gives index 0.
            int index = UnityEngine.Mathf.Max(0, info.slotNumber - 1);
            // A slot number past the list length leaves every slot dark.
            if(index < slot_ui_list_.Count)
            {
                slot_ui_list_[index].Init(info.iconTexture);
            }
        }
        
        void DeactiveSlotAll()
        {
            for (int i = 0; i < slot_ui_list_.Count; ++i)
            {
                slot_ui_list_[i].UnInit();
            }
        }
    }
}
