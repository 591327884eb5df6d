/*
 * Shows, under the gem upgrade preview, a slot for the last chosen material and a "selected / max"
 * count. Its button clears every selection through the owner page's listener. The count label
 * turns red once the selected count reaches the maximum. Otherwise the label keeps the color it
 * had on the first call.
 */
using System;
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_ChangeResultMaterialUI : MonoObject
    {
        [SerializeField]
        UpgradeGemPageUI owner_;
        [SerializeField]
        Slot_ItemUI      slot_ui_;
        [SerializeField]
        UILabel          count_label_;
        [SerializeField]
        GameObject       button_obj_;

        Color            default_color_ = Color.white;
        bool             is_set_default_color_;

        /// <summary>
        /// The button and slot are hidden first and shown again only for non-null info, so null
        /// leaves both hidden.
        /// </summary>
        public void SetMaterialInfo(ItemInfo info)
        {
            button_obj_.SetActive(false);
            slot_ui_.SetActiveItemSlot(false);
            if (info != null)
            {
                button_obj_.SetActive(true);
                slot_ui_.SetActiveItemSlot(true);
                slot_ui_.SetItemInfo(info);
            }
        }

        public void SetCount(int curr_count, int max_count)
        {
            InitDefaultColor();
            // Both numbers use thousands separators; for example, 1234 and 20 give "1,234 / 20".
            count_label_.text = String.Format("{0:#,##0} / {1:#,##0}", curr_count, max_count);
            // With a max of 20, a count of 20 turns the label red, and 19 keeps the cached default
            // color.
            count_label_.color = (curr_count >= max_count) ? Color.red : default_color_;
        }

        #region EventListener
        public void OnDeselectAllClick()
        {
            owner_.listener.selectMaterialSystem.DeselectAll(true);
        }
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Reads the label's authored color on the first call only, so a later red never becomes
        /// the saved default.
        /// </summary>
        void InitDefaultColor()
        {
            if (!is_set_default_color_)
            {
                default_color_       = count_label_.color;
                is_set_default_color_= true;
            }
        }
        #endregion
    }
}
