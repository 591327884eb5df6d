/*
 * Sends one item, or a current and next pair, to the main-ability panel and the sub-ability panel
 * together, so both sections describe the same items.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageChangeResultAbilityInfoUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_ElevationPageAbilityInfoMainAbilityInfoUI main_ability_info_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageAbilityInfoSubAbilityInfoUI sub_ability_info_ui_;

        /// <summary>
        /// Current values only, with no next or variance text.
        /// </summary>
        public void SetInfo(EquipmentItemInfo curr_info)
        {
            main_ability_info_ui_.SetInfo(curr_info);
            sub_ability_info_ui_.SetInfo(curr_info);
        }

        /// <summary>
        /// Comparison mode; both panels index next_info by the current item's ability counts.
        /// </summary>
        public void SetInfo(EquipmentItemInfo curr_info, EquipmentItemInfo next_info)
        {
            main_ability_info_ui_.SetInfo(curr_info, next_info);
            sub_ability_info_ui_.SetInfo(curr_info, next_info);
        }
    }
}
