/*
 * Shows the selected elevation material in a slot, plus a "have / required" count that turns red
 * when the player has fewer than required.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageChangeResultMaterialUI : Utility.MonoObject
    {
        [SerializeField]
        private Slot_ItemUI slot_ui_;

        [SerializeField]
        private UILabel count_label_;

        /// <summary>
        /// The label's own color is captured on the first SetCount and restored whenever the count
        /// is enough; until then these fields hold placeholders.
        /// </summary>
        private bool is_set_default_color_ = false;
        private Color default_color_ = Color.white;

        public void SetMaterialInfo(CombinableItemOverlapBinder binder)
        {
            // The slot is hidden first and shown again only when a binder exists, so clearing the
            // selection empties the slot.
            slot_ui_.SetActiveItemSlot(false);
            if (null != binder)
            {
                slot_ui_.SetActiveItemSlot(true);
                slot_ui_.SetItemOverlapBinder(binder);
            }
        }

        public void SetCount(int curr_count, int max_count)
        {
            InitDefaultColor();

            count_label_.text = string.Format("{0} / {1}", curr_count, max_count);
            // For example, 3 / 5 turns red, while 5 / 5 and 6 / 5 use the captured default color.
            count_label_.color = curr_count < max_count  ? Color.red : default_color_;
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
