/*
 * Summarises a limit break: the first selected material and its count against the next level's
 * required count, the success and bonus rates, and the current max level. The next max level and
 * the priced button appear only when a material is selected. The whole view is hidden when the
 * item cannot be limit broken.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageUpgradeItemViewChangeResultUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_PageListItemLimitbreakPageUI owner_;

		[SerializeField]
		UpgradeItem_LimitbreakPageChangeResultMaterialUI material_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageChangeResultSuccessRateUI success_rate_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageChangeResultMaxLevelUI current_max_level_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageChangeResultMaxLevelUI next_max_level_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageChangeResultButtonUI button_ui_;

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
			ItemLimitbreakLevelTableData limitbreak_level = info_.nextLimitbreakLevelTableData;
			// Index 0 is the only selected material this view shows, and null means none is
			// selected.
			ItemInfo material = owner_.listener.materialInfoSystem.GetItemInfoByIndex(0);

			// Hidden first, so the early return below leaves the view hidden.
			SetActive(false);

			if (!info_.isLimitbreakable)
			{
				return;
			}

			SetActive(true);

			material_ui_.SetMaterialInfo(material);
			// With no material the label reads 0 against the table's required count, for example 0
			// / 3.
			material_ui_.SetCount((material == null) ? 0 : material.count, limitbreak_level.materialCount);
			success_rate_ui_.SetProb(material.GetUseMaterialLimitbreakProb());
			success_rate_ui_.SetBonusProb(info_.limitbreakBonusProb);

			current_max_level_ui_.SetMaxLevel(info_.maxLevel);
			// The next max level and the button start hidden and are shown only when a material is
			// selected.
			next_max_level_ui_.SetActive(false);

			button_ui_.SetActive(false);

			if (material != null)
			{
				next_max_level_ui_.SetActive(true);
				button_ui_.SetActive(true);

				// The next max level is read from the item that GetNextLimitbreakItem returns.
				next_max_level_ui_.SetMaxLevel(info_.GetNextLimitbreakItem().maxLevel);
				button_ui_.SetPrice(limitbreak_level.priceType, limitbreak_level.price);
			}
		}
	}
}
