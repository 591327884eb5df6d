/*
 * One row of an item-set bonus: the piece count needed, the ability it grants, and a grey tint
 * when the owned pieces fall short. The labels' first colours are captured once, on the first
 * colour call, and restored from then on.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewSetItemInfoInfoListItemUI : Utility.MonoObject
    {
        [SerializeField, MyGUILabel, Label("セットインデックスラベル")]
        private UILabel set_index_label_ = default;

        [SerializeField, MyGUILabel, Label("アビリティーラベル")]
        private UILabel ability_label_ = default;


        private bool is_default_setting_ = false;
        private Color default_set_index_color_ = Color.white;
        private Color default_ability_color_ = Color.white;

        public void SetNumber(int number)
        {
            // For example, number 3 gives 3, a space, then the KEY_AVATAR_18 string.
            set_index_label_.text = $"{number} {StringTable.Get("KEY_AVATAR_18")}";
        }

        public void SetAbility(AbilityData data)
        {
            // 値が0ならば表示しない
            ability_label_.SetActive(!data.isInvalid && (0 < data.value));
            ability_label_.text = data.ToAbilityString();
        }

        public void SetNumberColor(bool enough_retention)
        {
            DefaultSetting();
            // Grey when short, otherwise the colour the label had when first captured.
            set_index_label_.color = !enough_retention ? Color.grey : default_set_index_color_;
            ability_label_.color = !enough_retention ? Color.grey : default_ability_color_;
        }

        private void DefaultSetting()
        {
            // Captured only once, before any tint is applied, so later calls never record grey as
            // the default.
            if (!is_default_setting_)
            {
                default_set_index_color_ = set_index_label_.color;
                default_ability_color_ = ability_label_.color;

                is_default_setting_ = true;
            }
        }
    }
}
