/*
 * Shows the chosen combine material in a slot with a deselect button. Both the slot and the button
 * are hidden when the info is null. The button clears every selection in the owner's
 * materialInfoSystem.
 */
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageChangeResultMaterialUI : MonoObject
    {
        [SerializeField]
        UpgradeItem_PageListItemCombinePageUI owner_;
        [SerializeField]
        Slot_ItemUI                           slot_ui_;
        [SerializeField]
        GameObject                             button_obj_;

        public void SetMaterialInfo(ItemInfo info)
        {
            // The slot and button are hidden first, so they show only when info is non-null.
            button_obj_.SetActive(false);
            slot_ui_.SetActiveItemSlot(false);
            if (info != null)
            {
                button_obj_.SetActive(true);
                slot_ui_.SetActiveItemSlot(true);
                slot_ui_.SetItemInfo(info);
            }
        }

        #region EventListener
        public void OnDeselectClick()
        {
            owner_.listener.materialInfoSystem.DeselectAll(true);
        }
        #endregion
    }
}
