/*
 * Fills the product page's scrolling list with the showable entries of the sub-category in
 * ShopState, using a fixed set of row UIs from the inspector. Init only keeps the shop group; the
 * rows are rebuilt in CheckSelectedTab, which must therefore follow Init and run again whenever
 * the sub-category changes. Refresh and MoveFrame pass to every row.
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
    /// ショップ商品ページショップ情報リストUI
    /// </summary>
	[System.Serializable]
    public class Shop_ProductPageShopInfoListUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(ShopInfoGroup group)
        {
            group_ = group;
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
            group_ = null;
        }     
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            foreach(Shop_ProductPageShopInfoListItemUI c_ui in item_ui_list_)
            {
                c_ui.Refresh();
            }
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
            foreach(Shop_ProductPageShopInfoListItemUI c_ui in item_ui_list_)
            {
                c_ui.MoveFrame();
            }
        }

        /// <summary>
        /// 選択中タブのチェックを行う
        /// </summary>
        public void CheckSelectedTab()
        {
            RefreshShowableList();

            // Every row is cleared and hidden, then row i shows entry i; e.g. 8 rows and 3 entries
            // leave rows 3 to 7 hidden, and entries beyond the row count are not shown.
            for(int i = 0; i < item_ui_list_.Count; ++i)
            {
                item_ui_list_[i].UnInit();
                item_ui_list_[i].SetActive(false);

                if(i < showable_info_list_.Count)
                {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(showable_info_list_[i]);
                }
            }

            // Moving by the negated local position puts the scroll view back at its start for the
            // new list.
            scroll_view_.DisableSpring();
            scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
        }

        /// <summary>
        /// 表示リストの更新処理
        /// </summary>
        void RefreshShowableList()
        {
            showable_info_list_.Clear();

            for(int i = 0; i < group_.GetCountOfSubCategoryShopInfo(ShopState.Instance.subCategory); ++i)
            {
                ShopInfo info = group_.GetShopInfoBySubCategoryAndIndex(ShopState.Instance.subCategory, i);
                // Keeps entries marked showable, in the group's index order for the sub-category.
                if(true == info.shopTableData.isShowable)
                {
                    showable_info_list_.Add(info);
                }
            }
        }
        #endregion

        #region variables
        [SerializeField]
        UIScrollView scroll_view_ = null;
        [SerializeField]
        List<Shop_ProductPageShopInfoListItemUI> item_ui_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        ShopInfoGroup group_ = null;
        List<ShopInfo> showable_info_list_ = new List<ShopInfo>();
        #endregion
    }
}
