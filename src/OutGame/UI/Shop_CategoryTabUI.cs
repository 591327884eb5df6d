/*
 * One shop category tab set in the inspector to a single category: its toggle is on when
 * ShopState's category matches, its badge shows when the account's shop data reports something
 * gainable in that category, and a click passes the category to the shop page's listener.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.UI;
using Utility;
using OutGame;
using OutGame.FSM;

namespace OutGame.UI
{
    /// <summary>
    /// ショップカテゴリタブUI
    /// </summary>
	[System.Serializable]
    public class Shop_CategoryTabUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
        }

        /// <summary>
        /// 選択中タブのチェックを行う
        /// </summary>
        public void CheckSelectedTab()
        {
            toggle_object_.Set(ShopState.Instance.shopCategory == category_);
        }

		/// <summary>
		/// 更新処理(通知要素)
		/// </summary>
		public void RefreshNotification()
        {
            notification_obj_.SetActive(AccountInfo<ShopInfoManager>.instance.HasGainableByCategory(category_));
        }

        /// <summary>
        /// ページチェンジクリック時コールバック
        /// </summary>
        public void OnChangePageByCategoryClick()
        {
            // The tab does not change ShopState itself; its toggle only follows the state when
            // CheckSelectedTab runs again.
            owner_.listener.OnChangePageByCategory(category_);
        }
        #endregion

        #region variables
        [SerializeField]
        ShopPageUI owner_ = null;
        [SerializeField]
        List<UILabel> name_label_list_ = null;
        [SerializeField]
        GameObject notification_obj_ = null;
        [SerializeField]
        UIToggleObjects toggle_object_ = null;
        [SerializeField]
        ShopCategory category_ = ShopCategory.Unknown;
        #endregion
    }
}
