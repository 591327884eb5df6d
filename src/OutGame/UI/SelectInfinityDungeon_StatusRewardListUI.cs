/*
 * Shows the first-reward table entries for a given reward ID in a fixed row of slots. The status
 * panel uses one instance for first-clear rewards and another for regular rewards.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;

    public class SelectInfinityDungeon_StatusRewardListUI : MonoObject
    {
        [SerializeField]
        private List<Slot_RewardUI> reward_ui_list_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        /// <summary>
        /// 報酬ID指定
        /// </summary>
        public void SetRewardID(int reward_id)
        {
            // ダンジョンのクリア報酬を取得
            List<RewardTableData> reward_data_list = GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataListByID(reward_id);

            // ボタンに報酬を割り当て
            for (int i = 0; i < reward_ui_list_.Count; i++)
            {
                // いったん非表示
                reward_ui_list_[i].SetActive(false);

                // With 2 rewards and 4 slots, slots 2 and 3 stay hidden, and rewards past the slot
                // count are not shown.
                if (i < reward_data_list.Count)
                {
                    reward_ui_list_[i].SetActive(true);
                    reward_ui_list_[i].SetRewardData(reward_data_list[i].rewardData);
                }
            }
        }
    }
}
