/*
 * Shows the enhancement cost and sends the button click to the owning enhance page's listener.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_EnhancePageChangeResultButtonUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_PageListItemEnhancePageUI owner_;

        [SerializeField]
        private Common.UI.PriceUI price_ui_;

        public void SetPrice(CurrencyType type, int price)
        {
            // The currency type is converted with ToPriceType because PriceUI takes a price type.
            price_ui_.SetPrice(type.ToPriceType(), price);
        }

        public void OnUpgradeEnhanceClick()
        {
            owner_.listener.OnEnhanceUp();
        }
    }
}
