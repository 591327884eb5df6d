/*
 * Prepares the elite reward list for display. It drops rewards that were not gained, sorts them by
 * item id, converts each to RewardData and applies Merge. The slots are then filled in that order.
 */
namespace InGame.UI
{
    using Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class EliteDungeonClear_RewardInfoUI : MonoObject
    {
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private List<EliteDungeonClear_RewardUI> reward_ui_list_;
        [SerializeField]
        private bool auto_setting_;
        private List<Common.RewardData> reward_data_list_ = new List<Common.RewardData>();

        public void Init(List<Common.RewardInfo> reward_info_list)
        {
            // This removal and the sort below modify the caller's list in place.
            reward_info_list.RemoveAll(v => RewardGainType.NotGained == v.gainType);
            // Sorts by ascending itemID, so ids 30, 10, 20 are shown as 10, 20, 30.
            reward_info_list.Sort((lhs, rhs) => lhs.itemID.CompareTo(rhs.itemID));
            // AddRange appends to whatever reward_data_list_ already holds, so UnInit must run
            // between two Init calls or earlier rewards stay at the front.
            this.reward_data_list_.AddRange(reward_info_list.ConvertAll<Common.RewardData>(v => new Common.RewardData(v.itemID, v.count)));
            this.reward_data_list_.Merge();
            for (int i = 0; i < this.reward_ui_list_.Count; i++)
            {
                this.reward_ui_list_[i].SetActive(false);
                // Slots past the data count stay hidden, and data beyond the slot count is not
                // shown.
                if (i < this.reward_data_list_.Count)
                {
                    this.reward_ui_list_[i].SetActive(true);
                    this.reward_ui_list_[i].SetRewardData(this.reward_data_list_[i]);
                }
            }
            this.grid_.Reposition();
        }

        public void UnInit()
        {
            this.reward_data_list_.Clear();
        }
    }
}
