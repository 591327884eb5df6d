/*
 * Limit-break confirm button: it shows a price and, when pressed, asks for confirmation before
 * calling the owner's OnLimitbreakUp.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LimitbreakPageChangeResultButtonUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_PageListItemLimitbreakPageUI owner_;
        [SerializeField] Common.UI.PriceUI price_ui_;
        /// <summary>
        /// button ui의 가격을 설정한다.
        /// </summary>
        public void SetPrice(Common.CurrencyType type, int price) {
            price_ui_.SetPrice(type.ToPriceType(), price);
        }
        /// <summary>
        /// 한계 돌파 업 버튼
        /// </summary>
        public void OnLimitbreakClick() {
            // The lambda reads owner_.listener when it runs rather than at click time, as the
            // level button's method group does; it is registered before Show so the box holds it
            // when it opens.
            Common.UI.MessageBoxUI.instance.onOKOnce += () => {
                owner_.listener.OnLimitbreakUp();
            };
            Common.UI.MessageBoxUI.instance.Show(Common.StringTable.Get("KEY_SMELTEQUIPMENTITEM_12"), Common.UI.MessageBoxType.Ok_Cancel, "default");
        }
    }
}
