/*
 * Fills one product row of the shop's product page: icon, name, short description, tag badge,
 * purchase-count or lock display, notification badge and the buy button child. Init writes the
 * static table data once, then runs FillUI and the button's Init. Refresh reruns only FillUI and
 * the button's refresh, and MoveFrame only reaches the button for its countdown. UnInit clears the
 * button before the row's own entry.
 */
using Common;
using Common.UI;
using Utility;
using UnityEngine;

namespace OutGame.UI
{
    /// <summary>
    /// ショップ商品ページショップ情報リストアイテムUI
    /// </summary>
	[System.Serializable]
    public class Shop_ProductPageShopInfoListItemUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(ShopInfo info)
        {
            info_ = info;

            // A null entry stores null and returns before the button child is set up.
            if(null == info_)
            {
                return;
            }

            icon_texture_.mainTexture = info_.shopTableData.iconTexture;
            name_label_.text = info_.shopTableData.name;
            short_description_label_.text = info_.shopTableData.shortDescription;

            tag_ui_.SetActiveTag(info_.shopTableData.tag);

            FillUI();
            button_ui_.Init(info_);
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
            button_ui_.UnInit();
            info_ = null;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
            FillUI();
            button_ui_.Refresh();
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
            button_ui_.MoveFrame();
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

            // A buyable entry hides the lock and shows a purchase count only for limited-sale
            // types; one that can't be bought shows the lock and no count.
            if(true == info_.isBuyable)
            {
                lock_obj_.SetActive(false);
                purchase_count_label_.SetActive(false);

                if((ShopLimitedSaleType.Unknown != info_.shopTableData.limitedSaleType) 
                    && (ShopLimitedSaleType.NoLimited != info_.shopTableData.limitedSaleType))
                {
                    purchase_count_label_.SetActive(true);
                    // The string key is built from the upper-cased enum name, e.g. a member named
                    // Foo would read KEY_SHOP_FOO, formatted with the purchase count and the
                    // maximum.
                    purchase_count_label_.text = StringTable.Format(string.Format("KEY_SHOP_{0}", info_.shopTableData.limitedSaleType.ToString().ToUpper()), info_.purchaseCount, info_.purchaseMaxCount);
                }
            }
            else
            {
                purchase_count_label_.SetActive(false);
                lock_obj_.SetActive(true);
            }
            // The badge is redrawn at the end of every FillUI, so Init and Refresh both update it.
            RefreshNotification();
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
        #endregion
        #region variables
        [SerializeField]
        UITexture icon_texture_ = null;
        [SerializeField]
        UILabel name_label_ = null;
        [SerializeField]
        UILabel short_description_label_ = null;
        [SerializeField]
        UILabel purchase_count_label_ = null;
        [SerializeField]
        GameObject notification_obj_ = null;
        [SerializeField]
        GameObject lock_obj_ = null;
        [SerializeField]
        Shop_ProductPageShopInfoListItemTagUI tag_ui_ = null;
        [SerializeField]
        Shop_ProductPageShopInfoListItemButtonUI button_ui_ = null;
        ShopInfo info_ = null;
        #endregion
    }
}
