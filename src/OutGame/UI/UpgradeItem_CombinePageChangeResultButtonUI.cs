/*
 * Controls the combine button of the equipment combine page. It shows the combine price after
 * converting the currency type to a price type. A click opens an OK/Cancel message box whose OK
 * handler calls OnCombine on the owner's listener.
 */
using Common;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageChangeResultButtonUI : MonoObject
    {
        [SerializeField]
        UpgradeItem_PageListItemCombinePageUI owner_;
        [SerializeField]
        Common.UI.PriceUI price_ui_;

        public void SetPrice(CurrencyType type, int price)
        {
            price_ui_.SetPrice(type.ToPriceType(), price);
        }

        #region EventListener
        public void OnCombineClick()
        {
            // The handler is subscribed before Show, so that confirming the box reaches OnCombine.
            Common.UI.MessageBoxUI.instance.onOKOnce += () =>
            {
                owner_.listener.OnCombine();
            };
            Common.UI.MessageBoxUI.instance.Show(StringTable.Get("KEY_SMELTEQUIPMENTITEM_12"), Common.UI.MessageBoxType.Ok_Cancel, "default");
        }
        #endregion
    }
}
