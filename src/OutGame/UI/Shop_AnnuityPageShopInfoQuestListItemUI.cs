/*
 * Fills one row of an annuity entry's quest list: quest name, reward slots, a cleared mark, a
 * claim button and a notification badge. Init sets the name and reward slots, then FillUI and
 * RefreshNotification set the state parts, which Refresh reruns alone. A claim click passes the
 * quest to the shop page's listener.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティページショップ情報クエスト情報リストアイテムUI
    /// </summary>
    public class Shop_AnnuityPageShopInfoQuestListItemUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(QuestInfo info)
        {
            info_ = info;

            // A null quest stores null and leaves the row's labels and slots as they were.
            if(null == info_)
            {
                return;
            }

            quest_name_label_.text = info.questTableData.name;

            // Each slot is hidden, then shown and filled only if a reward exists at its index;
            // e.g. 4 slots with 2 rewards show slots 0 and 1, and rewards beyond the slot count
            // are not shown.
            for(int i = 0; i < reward_ui_list_.Count; ++i)
            {
                reward_ui_list_[i].SetActive(false);

                if(i < info.questTableData.GetCountOfRewardData())
                {
                    reward_ui_list_[i].SetActive(true);
                    reward_ui_list_[i].SetRewardData(info.questTableData.GetRewardDataByIndex(i));
                }
            }

            // Repositioned after slot visibility changes so the grid lays out the current set of
            // slots.
            grid_.Reposition();

            FillUI();
            RefreshNotification();
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
            info_ = null;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            FillUI();
            RefreshNotification();
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
        }

        /// <summary>
        /// 更新処理(UI要素)
        /// </summary>
        private void FillUI()
        {
            if(null == info_)
            {
                return;
            }

            clear_obj_.SetActive(info_.isGainedReward);
            gain_button_obj_.SetActive(info_.isComplete);
        }

        /// <summary>
        /// 更新処理(通知要素)
        /// </summary>
        private void RefreshNotification()
        {
            if(null == info_)
            {
                return;
            }

            // The badge shows only for a completed quest whose reward is not yet taken, which is
            // exactly when the claim button is up and the cleared mark is not.
            notification_obj_.SetActive(info_.isComplete && !info_.isGainedReward);
        }

        /// <summary>
        /// 報酬受け取りクリック時コールバック
        /// </summary>
        public void OnGainReward()
        {
            // クエスト報酬受け取り
            owner_.listener.OnGainRewardByQuestInfo(info_);
        }
        #endregion

        #region variables
        [SerializeField]
        ShopPageUI owner_ = null;
        [SerializeField]
        UIGrid grid_ = null;
        [SerializeField]
        UILabel quest_name_label_ = null;
        [SerializeField]
        GameObject clear_obj_ = null;
        [SerializeField]
        GameObject gain_button_obj_ = null;
        [SerializeField]
        GameObject notification_obj_ = null;
        [SerializeField]
        List<Slot_RewardUI> reward_ui_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        QuestInfo info_ = null;
        #endregion
    }
}
