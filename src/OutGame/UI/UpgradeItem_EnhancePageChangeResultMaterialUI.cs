/*
 * Shows the selected enhancement material with a remove button and a "have / required" count that
 * turns red when short. Removing clears every selection in the owner listener's material binder
 * system.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_EnhancePageChangeResultMaterialUI : Utility.MonoObject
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
        /// The label's own color is captured on the first SetCount and restored whenever the count
        /// is sufficient.
        /// </summary>
        private bool is_set_default_color_ = false;
        private Color default_color_ = Color.white;

        public void SetMaterialInfo(CombinableItemOverlapBinder binder)
        {
            // The remove button and slot are hidden first and shown again only with a binder, so
            // an empty selection offers nothing to remove.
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
            InitDefaultColor();

            count_label_.text = string.Format("{0} / {1}", curr_count, max_count);
            // For example, 1 / 2 turns red, while 2 / 2 keeps the captured default color.
            count_label_.color = curr_count < max_count ? Color.red : default_color_;
        }

        /// <summary>
        /// Deselects all material selections rather than a single item.
        /// </summary>
        public void OnRemoveMaterialClick()
        {
            owner_.listener.materialBinderSystem.DeselectAll(true);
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
