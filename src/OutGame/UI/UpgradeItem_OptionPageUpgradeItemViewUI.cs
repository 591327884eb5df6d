/*
 * Draws the option page's item view: the equipment name and slot, plus the sub abilities and reset
 * price when the item has a sub ability table, or else the unable object.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_OptionPageUpgradeItemViewUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_OptionPageUpgradeItemViewNameUI name_ui_;

		[SerializeField]
		Slot_ItemUI slot_ui_;

		[SerializeField]
		UpgradeItem_OptionPageUpgradeItemViewAbilityInfoUI ability_info_ui_;

		[SerializeField]
		UpgradeItem_OptionPageUpgradeItemViewButtonUI button_ui_;

		[SerializeField]
		GameObject unable_obj_;

		[SerializeField]
		GameObject enable_obj_;

		EquipmentItemInfo info_;

		public void Init(EquipmentItemInfo info)
		{
			info_ = info;

			FillUI();
		}

		public void UnInit()
		{
			info_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void MoveFrame()
		{
		}

		void FillUI()
		{
			// Name and slot are filled before the null check, so they show even in the unable
			// state.
			name_ui_.SetName(info_.name);
			slot_ui_.SetItemInfo(info_);

			unable_obj_.SetActive(true);
			enable_obj_.SetActive(false);

			if (info_.subAbilityTableData == null)
			{
				return;
			}

			unable_obj_.SetActive(false);
			enable_obj_.SetActive(true);

			ability_info_ui_.Init(info_);
			// The price and its currency come from the sub ability table's reset fields.
			button_ui_.SetPrice(info_.subAbilityTableData.resetPriceType, info_.subAbilityTableData.resetPrice);
		}
	}
}
