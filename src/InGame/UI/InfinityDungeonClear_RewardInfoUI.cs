/*
 * Fills the reward slots of one infinity clear panel, one slot per reward in list order. It also
 * reports a reward count from a reward table group when one is held.
 */
namespace InGame.UI
{
    using Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class InfinityDungeonClear_RewardInfoUI : MonoObject
    {
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private List<InfinityDungeonClear_RewardUI> reward_ui_list_;
        [SerializeField]
        private bool auto_setting_;
        private Common.RewardTableDataGroup group_;

        public void Init(List<Common.RewardInfo> reward_list)
        {
            for (int i = 0; i < this.reward_ui_list_.Count; i++)
            {
                // Slots with a matching reward are shown and filled and the rest are hidden; an
                // empty list hides every slot, and rewards beyond the slot count are not shown.
                if (i < reward_list.Count)
                {
                    this.reward_ui_list_[i].SetActive(true);
                    this.reward_ui_list_[i].SetIconTexture(reward_list[i].iconTexture);
                    this.reward_ui_list_[i].SetCount((int) reward_list[i].count);
                }
                else
                {
                    this.reward_ui_list_[i].SetActive(false);
                }
            }
            this.grid_.Reposition();
        }

        public void UnInit()
        {
            this.group_ = null;
        }

        public int rewardCount
        {
            get
            {
                // Returns 0 when no group is held, which is the case after UnInit.
                if (this.group_ != null)
                {
                    return this.group_.GetCountOfRewardDataSubGroup();
                }
                return 0;
            }
        }
    }
}
