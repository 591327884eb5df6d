/*
 * Maps the annuity page's showable entries onto a fixed set of tab slots from the inspector. Init
 * fills slots in order and hides the rest; UnInit, Refresh, MoveFrame and CheckSelectedTab are
 * passed to every slot, hidden or not.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティページタブリストUI
    /// </summary>
	[System.Serializable]
    public class Shop_AnnuityPageTabListUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(List<AnnuityShopInfo> showable_list)
        {
            // Slot i shows entry i; e.g. 4 slots and 6 entries show the first 4 entries, while 4
            // slots and 2 entries hide slots 2 and 3 without calling their Init.
            for(int i = 0; i < item_ui_list_.Count; ++i)
            {
                item_ui_list_[i].SetActive(false);

                if(i < showable_list.Count)
                {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(showable_list[i]);
                }
            }
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
            // Clearing every slot's entry makes later Refresh calls on those slots skip their
            // badge.
            foreach(Shop_AnnuityPageTabListItemUI c_ui in item_ui_list_)
            {
                c_ui.UnInit();
            }
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            foreach(Shop_AnnuityPageTabListItemUI c_ui in item_ui_list_)
            {
                c_ui.Refresh();
            }
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
            foreach(Shop_AnnuityPageTabListItemUI c_ui in item_ui_list_)
            {
                c_ui.MoveFrame();
            }
        }

        /// <summary>
        /// 選択中タブのチェックを行う
        /// </summary>
        public void CheckSelectedTab()
        {
            foreach(Shop_AnnuityPageTabListItemUI c_ui in item_ui_list_)
            {
                c_ui.CheckSelectedTab();
            }
        }
        #endregion

        #region variables
        [SerializeField]
        List<Shop_AnnuityPageTabListItemUI> item_ui_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        #endregion
    }
}
