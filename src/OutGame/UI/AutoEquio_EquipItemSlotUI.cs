/*
 * A slot that accepts an equipable pair only when both the item's equipment type and the pair's
 * slot index match this slot's settings.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class AutoEquio_EquipItemSlotUI : Slot_ItemUI
	{
		[SerializeField]
		private int slot_index_ = 0;

		[SerializeField]
		private Common.EquipmentItemType type_ = Common.EquipmentItemType.Unknown;

		public bool IsValidEquipSlot( Utility.Pair<Common.EquipmentItemInfo, int> pair )
		{
			return pair.key.equipmentItemType == this.type_ && pair.value == this.slot_index_;
		}
	}
}
