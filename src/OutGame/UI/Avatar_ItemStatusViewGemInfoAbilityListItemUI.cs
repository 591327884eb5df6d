/*
 * Shows one gem ability as text on a single label.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewGemInfoAbilityListItemUI : Utility.MonoObject
    {
        [SerializeField, MyGUILabel, Label("アビリティラベル")]
        private UILabel ability_label_ = default;


        public void SetAbility(AbilityData data)
        {
            // 値が0ならば表示しない
            ability_label_.SetActive(!data.isInvalid && (0 < data.value));
            // The text is still written when the label is hidden, so a hidden label keeps the
            // latest ability string.
            ability_label_.text = data.ToAbilityString();
        }
    }
}
