/*
 * Keeps the shop's category tabs in step with ShopState and the account's shop data. Init sets
 * each tab's selected toggle and its badge, Refresh redraws only the badges, and CheckSelectedTab
 * only the toggles, so a category change needs CheckSelectedTab and a data change needs Refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Utility;
using OutGame;
using OutGame.FSM;

namespace OutGame.UI
{
    /// <summary>
    /// ショップカテゴリタブリストUI
    /// </summary>
	[System.Serializable]
    public class Shop_CategoryTabListUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            foreach(Shop_CategoryTabUI c_ui in tab_ui_list_)
            {
                c_ui.CheckSelectedTab();
                c_ui.RefreshNotification();
            }
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            foreach(Shop_CategoryTabUI c_ui in tab_ui_list_)
            {
                c_ui.RefreshNotification();
            }
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
        }

        /// <summary>
        /// 選択中タブのチェックを行う
        /// </summary>
        public void CheckSelectedTab()
        {
            foreach(Shop_CategoryTabUI c_ui in tab_ui_list_)
            {
                c_ui.CheckSelectedTab();
            }
        }
        #endregion

        #region variables
        [SerializeField]
        List<Shop_CategoryTabUI> tab_ui_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        #endregion
    }
}
