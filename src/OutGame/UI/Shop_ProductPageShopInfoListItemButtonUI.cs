/*
 * Drives the buy button of a shop product row: whether it can be pressed, and whether it shows the
 * price or a countdown of the remaining wait-buy time. Init and Refresh run FillUI on the stored
 * entry, MoveFrame updates the countdown every frame while it is visible, and a click opens the
 * purchase notification popup and forwards the entry to the shop page's listener only when that
 * popup reports a purchase.
 */
using System;
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
    /// <summary>
    /// ショップ商品ページショップ情報リストアイテムボタンUI
    /// </summary>
	[System.Serializable]
    public class Shop_ProductPageShopInfoListItemButtonUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(ShopInfo info)
        {
            info_ = info;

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
            if(null == info_)
            {
                return;
            }

            // The countdown is only written while the time UI is shown; the swap back to the price
            // happens only in FillUI, on the next Init or Refresh.
            if(time_ui_.activeSelf)
            {
                time_ui_.SetRemainingTime(info_.remainingWaitBuyTime);
            }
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

            // Enabled only when the entry is buyable and its wait time is over; e.g. buyable but
            // still waiting gives a disabled button with the countdown.
            if(true == info_.isBuyable && true == info_.isExpiredWaitBuyTime)
            {
                button_.SetState(UIButtonColor.State.Normal, true);
                button_.isEnabled = true;
            }
            else
            {
                button_.SetState(UIButtonColor.State.Disabled, true);
                button_.isEnabled = false;
            }

            // Price versus countdown depends only on the wait time, so an entry that can't be
            // bought but has no wait still shows its price on a disabled button.
            if(true == info_.isExpiredWaitBuyTime)
            {
                price_ui_.SetActive(true);

                if(info_.priceType == PriceType.Cash)
                {
                    price_ui_.SetPrice(info_.priceType, IAPAgent.instance.GetLocalizePriceByProductID(info_.shopTableData.productID));
                }
                else
                {
                    price_ui_.SetPrice(info_.priceType, info_.price);
                }

                time_ui_.SetActive(false);
            }
            else
            {
                price_ui_.SetActive(false);
                time_ui_.SetActive(true);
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
        UIButton button_ = null;
        [SerializeField]
        PriceUI price_ui_ = null;
        [SerializeField]
        Shop_ProductPageShopInfoLisstItemButtonTimeUI time_ui_ = null;
        ShopInfo info_ = null;
        #endregion
    }
}
