/*
 * Fills a scrollable grid with one row per ability type of an avatar, showing only the abilities
 * whose value is printable. Init walks ability indices in order and wraps each index with the
 * avatar's UI value in an AbilityData. It gets a row for each index from GetItemUIByIndex, which
 * reuses serialized rows and clones the template for any index past the end, so rows build up
 * across calls and none are destroyed here. After the loop the grid and scroll view are laid out
 * again, so hidden rows leave no gaps.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class Avatar_DetailStatsListUI : Utility.MonoObject
    {
        /// <summary>
        /// Init casts every index from 0 to 38 straight to AbilityType, so this count decides which
        /// ability types are visited.
        /// </summary>
        const int ABILITY_TYPE_COUNT = 39;

        [SerializeField]
        UIScrollView scroll_view_;
        [SerializeField]
        UIGrid grid_;
        [SerializeField]
        List<Avatar_DetailStatsListItemUI> item_ui_list_;
        [SerializeField]
        Avatar_DetailStatsListItemUI clone_ui_;
        [SerializeField]
        bool auto_setting_;

        public void Init(AvatarInfo info)
        {
            for (int i = 0; i < ABILITY_TYPE_COUNT; i++)
            {
                AbilityType ability_type = (AbilityType)i;
                AbilityData ability_data = new AbilityData(ability_type, info.GetUIAbilityValue(ability_type));
                Avatar_DetailStatsListItemUI item_ui = GetItemUIByIndex(i);

                // Hide the row first, so a row reused from an earlier call does not keep stale
                // text when this ability is not printable.
                item_ui.SetActive(false);
                if (ability_data.IsPrintable())
                {
                    item_ui.SetActive(true);
                    item_ui.SetName(ability_data.ToAbilityTypeString());
                    item_ui.SetStatsText(ability_data.ToAbilityValueString());
                }
            }
            // Reposition only after all rows are toggled, so the grid packs the visible rows
            // together before the scroll view is reset.
            grid_.Reposition();
            scroll_view_.ResetPosition();
        }

        public void UnInit()
        {
        }
	
        /// <summary>
        /// Returns the existing row at index, or clones clone_ui_ under the grid and appends it.
        /// Init asks for indices in ascending order from 0, so the appended row lands at the
        /// requested index: with 10 rows already in the list, index 10 creates the 11th.
        /// </summary>
        Avatar_DetailStatsListItemUI GetItemUIByIndex(int index)
        {
            Avatar_DetailStatsListItemUI item_ui = null;

            if (index < item_ui_list_.Count)
            {
                return item_ui_list_[index];
            }

            item_ui = Instantiate<Avatar_DetailStatsListItemUI>(clone_ui_);
            // Passing false keeps the clone's local transform relative to the grid instead of
            // preserving its world position.
            item_ui.transform.SetParent(grid_.transform, false);
            item_ui_list_.Add(item_ui);
			
            return item_ui;
        }
		
        /// <summary>
        /// UnInit does nothing yet; the panel is then hidden.
        /// </summary>
        public void OnHideClick()
        {
            UnInit();
            SetActive(false);
        }
    }
}
