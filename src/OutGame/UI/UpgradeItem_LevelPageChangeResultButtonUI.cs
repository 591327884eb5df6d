/*
 * Level-up confirm button: it shows the material price and, when pressed, asks for confirmation
 * before the owner's listener runs OnExpUp.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageChangeResultButtonUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_PageListItemLevelPageUI owner_;
        [SerializeField] Common.UI.PriceUI price_ui_;
        /// <summary>
        /// button ui의 가격을 설정한다.
        /// </summary>
        public void SetPrice(Common.CurrencyType type, int price) {
            price_ui_.SetPrice(type.ToPriceType(), price);
        }
        /// <summary>
        /// 레벨 업 버튼
        /// </summary>
        public void OnUpgradeLevelClick() {
            // OnExpUp is bound to the listener read at click time and registered before Show, so
            // the box already holds the handler when it opens.
            Common.UI.MessageBoxUI.instance.onOKOnce += owner_.listener.OnExpUp;
            Common.UI.MessageBoxUI.instance.Show(Common.StringTable.Get("KEY_SMELTEQUIPMENTITEM_12"), Common.UI.MessageBoxType.Ok_Cancel, "default");
        }
    }
}
