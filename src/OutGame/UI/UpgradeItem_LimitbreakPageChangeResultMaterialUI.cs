/*
 * Shows the one material picked for a limit break: its slot, a current/required count that turns
 * red when short, and a button that clears the selection through the owner's material selection
 * system.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageChangeResultMaterialUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_PageListItemLimitbreakPageUI owner_;

		[SerializeField]
		Slot_ItemUI slot_ui_;

		[SerializeField]
		UILabel count_label_;

		[SerializeField]
		GameObject button_obj_;

		/// <summary>
		/// Set on the first SetCount call, so the label's own colour is captured once, before any
		/// red is applied, and can be restored later.
		/// </summary>
		bool is_set_default_color_ = false;
		Color default_color_       = Color.white;

		public void SetMaterialInfo(ItemInfo info)
		{
			// Both are hidden first, so a null info leaves the slot and the button hidden.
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

			count_label_.text  = string.Format("{0} / {1}", curr_count, max_count);
			// For example, 2 / 3 is red, while 3 / 3 or 4 / 3 go back to the captured colour.
			count_label_.color = curr_count < max_count ? Color.red : default_color_;
		}

		public void OnDeselectAllClick()
		{
			owner_.listener.materialInfoSystem.DeselectAll();
		}

		void InitDefaultColor()
		{
			if (!is_set_default_color_)
			{
				default_color_ = count_label_.color;
				is_set_default_color_ = true;
			}
		}
	}
}
