/*
 * Describes set-ability rows, each listing its member equipment rows and its abilities, and a
 * manager that finds rows by index or ID. The rows expose no setters, but the manager's
 * AddEquipmentItemDataToSetAbilityData attaches an equipment row to a set by set ID. Set
 * membership is therefore written through the manager.
 */
using System.Collections.Generic;
using Utility;

namespace Common
{
    //--------------------------------------------//
    public interface ItemSetAbilityTableData
    {
        int id { get; }
        string name { get; }

        int GetCountOfSetEquipmentItemData();
        EquipmentItemTableData GetSetEquipmentItemDataByIndex(int index);
        
        int GetCountOfAbilityData();
        Tuple<int, AbilityData> GetAbilityDataByIndex(int index);
        List<AbilityData> GetAbilityListBySetCount(int count);
    }

    public interface ItemSetAbilityTableDataManager
    {
        int GetCountOfSetAbilityTableData();
        ItemSetAbilityTableData GetSetAbilityTableDataByIndex(int index);
        ItemSetAbilityTableData GetSetAbilityTableDataByID(int id);

        void AddEquipmentItemDataToSetAbilityData(int set_abilty_data_id, EquipmentItemTableData equipment_item_data);
    }
}
