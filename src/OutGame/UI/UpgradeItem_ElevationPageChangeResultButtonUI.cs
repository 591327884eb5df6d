/*
 * Shows the elevation cost and sends the elevation button click to the owning page's listener.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageChangeResultButtonUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_PageListItemElevationPageUI owner_;

        [SerializeField]
        private Common.UI.PriceUI price_ui_;

        /// <summary>
        /// The item table's currency type is converted with ToPriceType because PriceUI takes a
        /// price type.
        /// </summary>
        public void SetPrice(CurrencyType type, int price)
        {
            price_ui_.SetPrice(type.ToPriceType(), price);
        }

        public void OnElevationClick()
        {
            owner_.listener.OnElevationUp();
        }
    }
}
