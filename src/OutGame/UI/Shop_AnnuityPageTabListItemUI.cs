/*
 * Drives one tab of the annuity page's tab list: the entry's name, a badge when the entry has
 * something gainable, and a toggle marking the selected tab. Init stores the entry and fills name
 * and badge, Refresh redraws only the badge, and the toggle follows the page's selected shop ID
 * when CheckSelectedTab runs. A click asks the page to select this tab's entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティページタブリストアイテムUI
    /// </summary>
	[System.Serializable]
    public class Shop_AnnuityPageTabListItemUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(AnnuityShopInfo info)
        {
            info_ = info;

            if(null == info_)
            {
                return;
            }

            // All labels in the list get the same name text.
            foreach(UILabel label in product_name_label_list_)
            {
                label.text = info.shopTableData.name;
            }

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
            RefreshNotification();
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
            // A tab without an entry is never shown as selected, since the page returns false for
            // null.
            toggle_object_.Set(owner_.IsSelectedShopIDByInfo(info_));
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

            notification_obj_.SetActive(info_.HasGainable());
        }

        /// <summary>
        /// サブカテゴリー選択クリック時コールバック
        /// </summary>
        public void OnSelectSubCategoryClick()
        {
            // The page ignores a click on the tab already selected.
            owner_.SelectShopIDByInfo(info_);
        }
        #endregion
        #region variables
        [SerializeField]
        Shop_AnnuityPageUI owner_ = null;
        [SerializeField]
        List<UILabel> product_name_label_list_ = null;
        [SerializeField]
        GameObject notification_obj_ = null;
        [SerializeField]
        UIToggleObjects toggle_object_ = null;
        AnnuityShopInfo info_ = null;
        #endregion
    }
}
