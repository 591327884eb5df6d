/*
 * Switches the shop's category pages to follow the category in ShopState, showing and initializing
 * one page from the inspector list at a time. Init and every later CheckSelectedTab compare the
 * state with the shown page and either pass the check down or swap pages. Refresh and MoveFrame
 * reach only the shown page, and UnInit shuts it down and clears it.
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
    /// ショップカテゴリページリストUI
    /// </summary>
	[System.Serializable]
    public class Shop_CategoryPageListUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            CheckSelectedTab();
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
            if(null != current_page_ui_)
            {
                current_page_ui_.UnInit();
                current_page_ui_.SetActive(false);
            }

            current_page_ui_ = null;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            if(null != current_page_ui_)
            {
                current_page_ui_.Refresh();
            }
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
            if(null != current_page_ui_)
            {
                current_page_ui_.MoveFrame();
            }
        }

        /// <summary>
        /// 選択中タブのチェックを行う
        /// </summary>
        public void CheckSelectedTab()
        {
            // An Unknown category changes nothing and keeps the current page.
            if(ShopCategory.Unknown == ShopState.Instance.shopCategory)
            {
                return;
            }

            // すでに初期化済みの表示UIがあれば後処理
            if(null != current_page_ui_)
            {
                // The same category keeps the page as it is and only lets it recheck its own tabs,
                // so its state is not reset.
                if(ShopState.Instance.shopCategory == current_page_ui_.categoryType)
                {
                    current_page_ui_.CheckSelectedTab();
                    return;
                }

                current_page_ui_.UnInit();
                current_page_ui_.SetActive(false);
            }

            // All pages are hidden; with several pages of the category the last one in the list
            // wins, as each match overwrites the field.
            foreach(Shop_CategoryPageUI c_ui in page_ui_list_)
            {
                c_ui.SetActive(false);

                // 選択されているカテゴリーページだった場合
                if(ShopState.Instance.shopCategory == c_ui.categoryType)
                {
                    // 現在の表示UIとして記録しておく
                    current_page_ui_ = c_ui;
                }
            }

            if(null != current_page_ui_)
            {
                current_page_ui_.SetActive(true);
                // 選択されているショップタブに合わせてカテゴリーページ初期化
                current_page_ui_.Init();
            }
        }
        #endregion

        #region variables
        [SerializeField]
        List<Shop_CategoryPageUI> page_ui_list_ = null;
        [SerializeField]
        bool auto_setting_ = false;
        Shop_CategoryPageUI current_page_ui_ = null;
        #endregion
    }
}
