/*
 * Builds the skill bar from slot widgets set in the scene. Each widget is bound to the SkillSlot
 * that SkillSystem returns for its slot number, and widgets with no matching slot are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Utility;

namespace InGame.UI
{
    public class Game_SkillListUI : MonoObject
    {
        [SerializeField]
        private bool auto_setting_ = false;
        [SerializeField]
        private List<Game_SkillSlotUI> skill_slot_ui_ = new List<Game_SkillSlotUI>();

        public void Init()
        {
            for (int i = 0; i < skill_slot_ui_.Count; ++i)
            {
                SkillSlot skill_slot = SkillSystem.instance.GetSkillSlotBySlotNumber(skill_slot_ui_[i].slotNumber);
                if (skill_slot != null)
                {
                    skill_slot_ui_[i].SetActive(true);
                    skill_slot_ui_[i].Init(skill_slot);
                }
                else
                {
                    // UnInit is still called so a widget bound by an earlier Init drops its
                    // skill-change subscription before it is hidden.
                    skill_slot_ui_[i].UnInit();
                    skill_slot_ui_[i].SetActive(false);
                }
            }
        }

        public void UnInit()
        {
            foreach (Game_SkillSlotUI skill_slot_ui in skill_slot_ui_)
            {
                skill_slot_ui.UnInit();
                skill_slot_ui.SetActive(false);
            }
        }

        public void MoveFrame()
        {
            foreach (Game_SkillSlotUI skill_slot_ui in skill_slot_ui_)
            {
                // Hidden widgets are skipped because only bound widgets are left active.
                if (skill_slot_ui.activeSelf)
                {
                    skill_slot_ui.MoveFrame();
                }
            }
        }

        public void Refresh()
        {
            // Unbinding first keeps each slot subscribed only once when Init binds it again.
            UnInit();
            Init();
        }
    }
}
