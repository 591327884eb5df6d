/*
 * Shows the chosen property material's slot and a current/required count. A button clears the
 * selection through the owner's material selection system.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_PropertyPageChangeResultMaterialUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_PageListItemPropertyPageUI owner_;

		[SerializeField]
		Slot_ItemUI slot_ui_;

		[SerializeField]
		UILabel count_label_;

		public void SetMaterialInfo(ItemInfo info)
		{
			// Hidden first, so a null info leaves the slot hidden.
			slot_ui_.SetActive(false);

			if (info != null)
			{
				slot_ui_.SetActive(true);
				slot_ui_.SetItemInfo(info);
			}
		}

		public void SetCount(int curr_count, int max_count)
		{
			// For example, 1 / 3. The colour is left as it is whatever the counts.
			count_label_.text = string.Format("{0} / {1}", curr_count, max_count);
		}

		public void OnDeselectAllClick()
		{
			owner_.listener.materialInfoSystem.DeselectAll();
		}
	}
}
