/*
 * Decides what the limit break material panel shows for an equipment item. Items below max level,
 * or that cannot be limit broken, get a notice. Other items get the inventory's limit break
 * materials, without the item itself, sorted and counted. Refresh repeats the whole fill, while
 * RefreshMaterialView only refreshes the list's selection highlights.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using System.Collections.Generic;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageMaterialItemViewUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_LimitbreakPageMaterialItemViewInfoUI info_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageMaterialItemViewListUI list_ui_;

		[SerializeField]
		UpgradeItem_LimitbreakPageMaterialItemViewNotifyUI norify_ui_;

		[SerializeField]
		GameObject enable_obj_;

		[SerializeField]
		GameObject unable_obj_;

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

		public void RefreshMaterialView()
		{
			list_ui_.Refresh();
		}

		void FillUI()
		{
			// The max level check comes first, so an item below max level gets this notice even if
			// it also cannot be limit broken.
			if (!info_.isMaxLevel)
			{
				enable_obj_.SetActive(false);
				unable_obj_.SetActive(true);

				norify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_46"));
				return;
			}

			if (!info_.isLimitbreakable)
			{
				enable_obj_.SetActive(false);
				unable_obj_.SetActive(true);

				// The table's flag picks which of two notices an item that cannot be limit broken
				// gets.
				if (info_.equipmentItemTableData.isElevationable)
				{
					norify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_47"));
				}
				else
				{
					norify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_14"));
				}

				return;
			}

			enable_obj_.SetActive(true);
			unable_obj_.SetActive(false);

			List<ItemInfo> material_list = AccountInfo<ItemInfoManager>.instance.smelter.GetLimitbreakMaterialItemInfoList();
			// Removes the equipment being upgraded, matched by unique ID, from the list returned
			// by the smelter so it is not offered as its own material.
			material_list.RemoveAll((v) => v.uniqueID == info_.uniqueID);
			material_list.SortInventory();

			// The inventory name is the enum name of the item's inventory type.
			info_ui_.SetInventoryName(info_.itemInventoryType.ToString());
			info_ui_.SetInventoryCount(material_list.Count);

			// An empty list shows the list's blank state instead of calling Init.
			if (0 < material_list.Count)
			{
				list_ui_.Init(material_list);
			}
			else
			{
				list_ui_.UnInit();
			}
		}
	}
}
