/*
 * Fills a fixed list of reward entries from the reward list in order, then re-lays out the table.
 */
namespace InGame.UI
{
    using Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class NormalDungeonClear_RewardInfoListUI : MonoObject
    {
        [SerializeField]
        private List<NormalDungeonClear_RewardInfoListItemUI> item_ui_list_;
        [SerializeField]
        private UITable table_;
        [SerializeField]
        private bool auto_setting_;

        public void Init(List<RewardInfo> reward_info_list)
        {
            for (int i = 0; i < this.item_ui_list_.Count; i++)
            {
                // Entries beyond the list length are uninitialised and hidden; rewards beyond the
                // entry count are not shown, and an empty list hides every entry.
                if (i < reward_info_list.Count)
                {
                    this.item_ui_list_[i].SetActive(true);
                    this.item_ui_list_[i].Init(reward_info_list[i]);
                }
                else
                {
                    this.item_ui_list_[i].UnInit();
                    this.item_ui_list_[i].SetActive(false);
                }
            }
            // The table is repositioned after all entries are toggled so the layout reflects the
            // final set of active entries.
            this.table_.Reposition();
        }

        public void MoveFrame()
        {
        }

        public void UnInit()
        {
        }
    }
}
