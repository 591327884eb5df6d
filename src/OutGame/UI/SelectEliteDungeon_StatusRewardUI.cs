/*
 * Fills a fixed row of reward slots with the first-reward table entries found under the elite
 * dungeon's reward ID.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;

    /// <summary>
    /// 報酬UI
    /// </summary>
    public class SelectEliteDungeon_StatusRewardUI : MonoObject
    {
        [SerializeField]
        private List<Slot_RewardUI> reward_ui_list_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetInfo(EliteDungeonInfo info)
        {
            List<RewardTableData> reward_data_list = GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataListByID(info.eliteDungeonData.rewardID);

            // ボタンに報酬を割り当て
            for (int i = 0; i < reward_ui_list_.Count; i++)
            {
                // いったん非表示
                reward_ui_list_[i].SetActive(false);

                // Every slot is hidden first and shown again only when a reward exists for its
                // index. With 3 rewards and 5 slots, slots 3 and 4 stay hidden, and rewards beyond
                // the slot count are not shown.
                if (i < reward_data_list.Count)
                {
                    reward_ui_list_[i].SetActive(true);
                    reward_ui_list_[i].SetRewardData(reward_data_list[i].rewardData);
                }
            }
        }
    }
}
