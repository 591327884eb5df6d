/*
 * Runs the scrolling quest list of an annuity entry on an NGUI UIWrapContent that recycles a fixed
 * set of row UIs. Init derives the scroll limit from the quest count, hooks OnInitializeItem and
 * resets the view; the wrap content then calls back for each row it places. Refresh and MoveFrame
 * go to every row.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティクエスト情報リストUI
    /// </summary>
	[System.Serializable]
    public class Shop_AnnuityPageShopInfoQuestListUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(AnnuityShopInfo info)
        {
            info_ = info;

            // Highest index to show, at least 0; e.g. 5 quests give 4 and minIndex -4, while 0 or
            // 1 quest give 0 and, through the Min, minIndex -1.
            max_scroll_count_ = Mathf.Max(0,info_.questInfoGroup.GetCountOfQuestInfo() - 1);
            wrap_content_.minIndex = Mathf.Min(-1, -max_scroll_count_);
            // Set before ResetPosition because WrapContent there calls it for each row.
            wrap_content_.onInitializeItem = OnInitializeItem;

            ResetPosition();
        }

        public void UnInit()
        {
            info_ = null;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            foreach(Shop_AnnuityPageShopInfoQuestListItemUI c_ui in item_ui_list_)
            {
                c_ui.Refresh();
            }
        }

        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
            foreach(Shop_AnnuityPageShopInfoQuestListItemUI c_ui in item_ui_list_)
            {
                c_ui.MoveFrame();
            }
        }

        /// <summary>
        /// アイテム初期化時のコールバック
        /// </summary>
        void OnInitializeItem(GameObject go, int wrap_index, int real_index)
        {
            // クエスト受注状態構築
            // realとwrapは大小の扱いが反対のためマイナス
            int index = -real_index;

            // Rows whose wrap index is within the limit get the quest at -real_index; the rest are
            // cleared and hidden, e.g. with 3 quests rows 0 to 2 show.
            if(wrap_index <= max_scroll_count_)
            {
                item_ui_list_[wrap_index].SetActive(true);
                item_ui_list_[wrap_index].Init(info_.questInfoGroup.GetQuestInfoByIndex(index));
            }
            else
            {
                item_ui_list_[wrap_index].UnInit();
                item_ui_list_[wrap_index].SetActive(false);
            }
        }

        void ResetPosition()
        {
            // Moving by the negated local position returns the scroll view to its origin, and
            // sorting the children by name fixes their order before WrapContent places them.
            scroll_view_.DisableSpring();
            scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
            wrap_content_.SortAlphabetically();
            wrap_content_.WrapContent();
        }
        #endregion

        #region variables
        [SerializeField]
        UIScrollView scroll_view_ = null;
        [SerializeField]
        UIWrapContent wrap_content_ = null;
        [SerializeField]
        List<Shop_AnnuityPageShopInfoQuestListItemUI> item_ui_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        AnnuityShopInfo info_ = null;
        int max_scroll_count_ = 0;
        #endregion
    }
}
