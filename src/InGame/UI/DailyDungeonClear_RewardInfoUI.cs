/*
 * Fills a fixed set of reward slots for the daily clear popup, one slot per reward in list order,
 * and re-lays out the grid afterwards.
 */
namespace InGame.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class DailyDungeonClear_RewardInfoUI : MonoObject
    {
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private List<DailyDungeonClear_RewardUI> reward_ui_list_;
        [SerializeField]
        private bool auto_setting_;

        public void Init(List<Common.RewardInfo> reward_info_list)
        {
            for (int i = 0; i < this.reward_ui_list_.Count; i++)
            {
                // Every slot is hidden first and only the first reward_info_list.Count slots are
                // turned back on, so an empty list hides all slots and rewards beyond the slot
                // count are not shown.
                this.reward_ui_list_[i].SetActive(false);
                if (i < reward_info_list.Count)
                {
                    Common.RewardInfo info = reward_info_list[i];
                    this.reward_ui_list_[i].SetActive(true);
                    this.reward_ui_list_[i].SetIconTexture(info.iconTexture);
                    // The reward count is truncated to int for display.
                    this.reward_ui_list_[i].SetCount((int) info.count);
                }
            }
            this.grid_.Reposition();
        }

        public void UnInit()
        {
        }
    }
}
