/*
 * Runs the annuity category page of the shop: it builds the list of showable annuity entries,
 * hands it to the tab list and the shop group to the detail area, and keeps the selected shop ID.
 * Init selects the first showable entry, and tab clicks reach SelectShopIDByInfo, which updates
 * the tab toggles and then the detail area. Refresh and MoveFrame go to both parts.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.UI;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティページUI
    /// </summary>
	[System.Serializable]
    public class Shop_AnnuityPageUI : Shop_CategoryPageUI
    {
        #region Overridables
        /// <summary>
        /// カテゴリー種別取得
        /// </summary>
        public override ShopCategory categoryType{ get{ return ShopCategory.Annuity; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            group_ = AccountInfo<ShopInfoManager>.instance.GetShopInfoGroupByCategory(ShopCategory.Annuity);

            // The showable list has to exist before the tab list reads it, and the detail area
            // needs the group before the first selection looks an ID up in it.
            RefreshShowableList();

            tab_list_ui_.Init(showable_list_);
            shop_info_ui_.Init(group_);

            // With no showable entry null is passed, which leaves shop_id_ as it stands, 0 after
            // construction or UnInit, yet still updates the tabs and the detail area.
            SelectShopIDByInfo(0 >= showable_list_.Count ? null : showable_list_[0]);
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public override void UnInit()
        {
            tab_list_ui_.UnInit();
            shop_info_ui_.UnInit();
            // Resetting to 0 keeps the next Init's first selection from being skipped as already
            // selected, unless that entry's ID is itself 0.
            shop_id_ = 0;
            group_ = null;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public override void Refresh()
        {
            tab_list_ui_.Refresh();
            shop_info_ui_.Refresh();
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public override void MoveFrame()
        {
            tab_list_ui_.MoveFrame();
            shop_info_ui_.MoveFrame();
        }
        #endregion
        #region member methods
        /// <summary>
        /// ショップIDによるショップ情報が選択中かチェック
        /// </summary>
        public bool IsSelectedShopIDByInfo(ShopInfo info)
        {
            if(null == info)
            {
                return false;
            }

            return (shop_id_ == info.shopID);
        }

        /// <summary>
        /// ショップ情報によるショップID選択
        /// </summary>
        public void SelectShopIDByInfo(ShopInfo info)
        {
            if(true == IsSelectedShopIDByInfo(info))
            {
                return;
            }

            if(null != info)
            {
                shop_id_ = info.shopID;
            }

            tab_list_ui_.CheckSelectedTab();
            shop_info_ui_.SelectShopID(shop_id_);
        }

        /// <summary>
        /// 表示リストの更新処理
        /// </summary>
        void RefreshShowableList()
        {
            showable_list_.Clear();

            for(int i = 0; i < group_.GetCountOfShopInfo(); ++i)
            {
                AnnuityShopInfo info = group_.GetShopInfoByIndex(i) as AnnuityShopInfo;

                // Keeps only AnnuityShopInfo entries marked showable, in the group's index order.
                if((null != info) && info.shopTableData.isShowable)
                {
                    showable_list_.Add(info);
                }
            }
        }
        #endregion
        #region variables
        [SerializeField]
        ShopPageUI owner_ = null;
        [SerializeField]
        Shop_AnnuityPageTabListUI tab_list_ui_ = null;
        [SerializeField]
        Shop_AnnuityPageShopInfoUI shop_info_ui_ = null;
        ShopInfoGroup group_ = null;
        List<AnnuityShopInfo> showable_list_ = new List<AnnuityShopInfo>();
        int shop_id_ = 0;
        #endregion
    }
}
