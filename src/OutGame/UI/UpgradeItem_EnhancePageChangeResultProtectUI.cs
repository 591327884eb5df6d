/*
 * Shows the selected protection item with a remove button and a count label. Count text and color
 * are set by separate calls, and the color depends on a consumable flag rather than on comparing
 * the numbers. Removing clears every selection in the protection binder system.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_EnhancePageChangeResultProtectUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_PageListItemEnhancePageUI owner_;

        [SerializeField]
        private Slot_ItemUI slot_ui_;

        [SerializeField]
        private GameObject button_obj_;

        [SerializeField]
        private UILabel count_label_;

        /// <summary>
        /// Captured from the label the first time SetConsumeable runs.
        /// </summary>
        private bool is_set_default_color_ = false;
        private Color default_color_ = Color.white;

        public void SetProtectInfo(CombinableItemOverlapBinder binder)
        {
            // The remove button and slot start hidden and return only when a binder is given.
            button_obj_.SetActive(false);

            slot_ui_.SetActiveItemSlot(false);
            if (null != binder)
            {
                button_obj_.SetActive(true);

                slot_ui_.SetActiveItemSlot(true);
                slot_ui_.SetItemOverlapBinder(binder);
            }
        }

        public void SetCount(int curr_count, int max_count)
        {
            // Sets text only; for example, "0 / 1" stays in whatever color SetConsumeable last
            // applied.
            count_label_.text = string.Format("{0} / {1}", curr_count, max_count);
        }

        public void SetConsumeable(bool is_consume)
        {
            InitDefaultColor();

            // is_consume false turns the count red; true restores the label's original color.
            count_label_.color = is_consume ? default_color_ : Color.red;
        }

        public void OnRemoveProtectClick()
        {
            // Clears every protection selection, not only the item shown here.
            owner_.listener.protectionBinderSystem.DeselectAll(true);
        }

        private void InitDefaultColor()
        {
            if (false == is_set_default_color_)
            {
                default_color_ = count_label_.color;
                is_set_default_color_ = true;
            }
        }
    }
}
