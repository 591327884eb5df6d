/*
 * Items sharing one set ability ID: AddItem and RemoveItem change its members, and it exposes the
 * set ability row, ability data by index or type, and battle power.
 */
namespace Common
{
	public interface EquipmentItemSetGroup {
		int id { get; }
		ItemSetAbilityTableData setAbilityData { get; }

		void AddItem(EquipmentItemInfo item);
		void RemoveItem(EquipmentItemInfo item);

		int GetCountOfEquipmentItem();
		EquipmentItemInfo GetEquipmentItemByIndex(int index);

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		AbilityData GetAbilityDataByAbilityType(AbilityType ability_type);
		double GetBattlePower();
	}

}
