/*
 * Shows the rewards from a sweep clear in a fixed row of slots. SetRewardList first rebuilds a
 * reused RewardData list from only the gained entries and merges it. It then shows one slot per
 * resulting entry and hides the rest.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;

    /// <summary>
    /// 一掃結果の報酬リストUI
    /// </summary>
    public class SelectInfinityDungeon_ClearResultRewardListUI : MonoObject
    {
        [SerializeField]
        private List<Slot_RewardUI> reward_ui_list_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        private List<RewardData> reward_data_list_ = new List<RewardData>();

        /// <summary>
        /// 報酬情報のリスト設定
        /// </summary>
        public void SetRewardList(List<RewardInfo> reward_info_list)
        {
            RefreshRewardDataList(reward_info_list);

            for (int i = 0; i < reward_ui_list_.Count; i++)
            {
                reward_ui_list_[i].SetActive(false);

                // Slots past the merged list length stay hidden, and entries past the slot count
                // are not shown.
                if (i < reward_data_list_.Count)
                {
                    reward_ui_list_[i].SetActive(true);
                    reward_ui_list_[i].SetRewardData(reward_data_list_[i]);
                }
            }
        }

        /// <summary>
        /// 表示用リストリフレッシュ
        /// </summary>
        private void RefreshRewardDataList(List<RewardInfo> reward_info_list)
        {
            // The list is a field reused between calls, so it is cleared first to keep earlier
            // results out of this display.
            reward_data_list_.Clear();
            for (int i = 0; i < reward_info_list.Count; i++)
            {
                // 獲得していないならスルー
                if (!reward_info_list[i].isGained)
                {
                    continue;
                }

                // Each gained entry becomes a RewardData built from its item ID and count.
                reward_data_list_.Add(new RewardData(reward_info_list[i].itemID, reward_info_list[i].count));
            }

            // マージして表示を減らす
            reward_data_list_.Merge();
        }
    }
}
