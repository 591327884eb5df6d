/*
 * Shows the purchase panel of an annuity shop entry: the short and long descriptions, and either a
 * price or a remaining-time text when it can't be bought. Init stores the AnnuityShopInfo, writes
 * the descriptions once and calls FillUI, which Refresh reruns to follow later changes to the
 * buyable state. A purchase click opens the purchase notification popup and forwards the entry to
 * the shop page's listener only once that popup reports a purchase.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
    /// <summary>
    /// ショップアニュイティページショップ情報購入商品情報UI
    /// </summary>
	[System.Serializable]
    public class Shop_AnnuityPageShopInfoProductInfoUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(AnnuityShopInfo info)
        {
            // Refresh and the purchase click read this field, so Init must run before them.
            info_ = info;

            short_description_label_.text = info_.shopTableData.shortDescription;
            description_label_.text = info.shopTableData.description;

            FillUI();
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
            FillUI();
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
        }

        private void FillUI()
        {
            enable_buy_obj_.SetActive(info_.isBuyable);
            disable_buy_obj_.SetActive(!info_.isBuyable);
            
            if(true == info_.isBuyable)
            {
                enable_buy_obj_.SetActive(true);
                disable_buy_obj_.SetActive(false);

                // Cash prices come as a localized string from IAPAgent, keyed by the table's
                // product ID; other price types show the stored price value.
                if (info_.priceType == PriceType.Cash)
                {
                    price_ui_.SetPrice(info_.priceType, IAPAgent.instance.GetLocalizePriceByProductID(info_.shopTableData.productID));
                }
                else
                {
                    price_ui_.SetPrice(info_.priceType, info_.price);
                }
            }
            else
            {
                enable_buy_obj_.SetActive(false);
                disable_buy_obj_.SetActive(true);

                // RESET_BY_04 span groups show the fixed KEY_SHOP_8 text; the rest show KEY_SHOP_7
                // with whole days left, truncated toward zero, e.g. 2.9 days left gives 2.
                if(QuestGroupTableData.SpanType.RESET_BY_04 == (QuestGroupTableData.SpanType)info_.questInfoGroup.questGroupTableData.spanType)
                {
                    remaining_time_label_.text = StringTable.Get("KEY_SHOP_8");
                }
                else
                {
                    remaining_time_label_.text = StringTable.Format("KEY_SHOP_7", (int)info_.questInfoGroup.remanigFinishTime.TotalDays);
                }
            }
        }

        /// <summary>
        /// 購入クリック時コールバック
        /// </summary>
        public void OnPurchaseClick()
        {
            PurchaseNotificationPopupUI ui = PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI<PurchaseNotificationPopupUI>(PopupUIType.PurchaseNotification, new Params(new ParamsData("info", info_)));
            // The handler reads info_ when the popup fires, not when it opens.
            ui.onPurchase += () => {
                owner_.listener.OnPurchaseByShopInfo(info_);
            };
        }
        #endregion
        #region variables
        [SerializeField]
        ShopPageUI owner_ = null;
        [SerializeField]
        UILabel short_description_label_ = null;
        [SerializeField]
        UILabel description_label_ = null;
        [SerializeField]
        UILabel remaining_time_label_ = null;
        [SerializeField]
        GameObject enable_buy_obj_ = null;
        [SerializeField]
        GameObject disable_buy_obj_ = null;
        [SerializeField]
        PriceUI price_ui_ = null;
        AnnuityShopInfo info_ = null;
        #endregion
    }
}
