/*
 * One equipment slot set: equip checks by item, slot or type, equip into a given slot, automatic
 * or bulk equip, unequip one or all, item and set-group lookups, and ability and battle-power
 * queries.
 */
using System.Collections.Generic;

namespace Common
{
	public interface EquipmentItemEquipSlot {
		int uniqueID {get;}

		bool IsEquiped(EquipmentItemInfo item_info);
		bool IsEquipedSlotByIndex(EquipmentItemInfo item_info, int slot_index);
		/// <summary>
		/// slot_index defaults to 0 here and in GetEquipmentItemInfo.
		/// </summary>
		bool IsEquipedSlot(EquipmentItemType type, int slot_index = 0);

		bool EquipItem(EquipmentItemInfo item_info, int slot_index);			// 해당 슬롯에 아이템 장착
		bool AutoEquipItem(EquipmentItemInfo item_info);						// 해당 아이템 자동으로 올바른 슬롯에 장착
		/// <summary>
		/// Takes item and slot-index pairs and returns one bool for the whole list.
		/// </summary>
		bool EquipAll(List<Utility.Pair<EquipmentItemInfo, int>> item_info_list);

		void UnequipItem(EquipmentItemInfo item_info);							// 아이템 장착해제
		void UnequipAll();														// 모든 아이템 장착해제

		EquipmentItemInfo GetEquipmentItemInfo(EquipmentItemType type, int slot_index = 0);
		EquipmentItemSetGroup GetItemSetGroupBySetAbilityID(int set_ability_id);
		double GetAbilityValue(AbilityType ability_type);
		double GetBattlePower();
	}
}
