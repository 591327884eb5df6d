/*
 * Shows one skill slot. Init binds a SkillSlot, shows its active skill and follows later changes
 * through onChangedActiveSkill. A click sends the slot's current active skill to the page
 * listener.
 */
using UnityEngine;
using Common;
using Utility;
using InGame.UI;

namespace InGame.UI
{
    public class Game_SkillSlotUI : MonoObject
    {
        [SerializeField]
        private GamePageUI owner_;
        [SerializeField]
        private Game_SkillItemUI skill_item_ui_;
        [SerializeField]
        private int slot_number_;

        public int slotNumber { get { return slot_number_; } }

        private SkillSlot skill_slot_;
        public SkillSlot skillSlot { get { return skill_slot_; } }

        public void Init(SkillSlot skill_slot)
        {
            skill_slot_ = skill_slot;
            // Each Init adds another handler, so UnInit must run before a rebind, as
            // Game_SkillListUI.Refresh does.
            skill_slot_.onChangedActiveSkill += OnChangedActiveSkill;
            skill_item_ui_.Init(skill_slot_.activedSkill);
        }

        public void UnInit()
        {
            skill_item_ui_.UnInit();

            // The null check lets UnInit run on a widget that was never bound.
            if (skill_slot_ != null)
            {
                skill_slot_.onChangedActiveSkill -= OnChangedActiveSkill;
                skill_slot_ = null;
            }
        }

        public void MoveFrame()
        {
            skill_item_ui_.MoveFrame();
        }

		public void OnClick()
		{
			owner_.listener.OnExecuteSkill(skill_slot_.activedSkill);
		}

		void OnChangedActiveSkill(Skill skill)
		{
			skill_item_ui_.ChangeSkill(skill);
		}
    }
}
