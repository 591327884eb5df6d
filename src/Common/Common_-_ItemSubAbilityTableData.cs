/*
 * Describes sub-ability pools with a reset price and a sub-ability count, plus a manager that
 * finds them by index or ID. Besides lookups by index and by type, each row has a method named for
 * random choice that takes a list of ability types to hold fixed.
 */
using System.Collections.Generic;

namespace Common
{
    //--------------------------------------------//
    public interface ItemSubAbilityTableData
    {
        int id { get; }
        
        string name { get; }
        int subAbilityCount { get; }
        
        Common.CurrencyType resetPriceType { get; }
        int resetPrice { get; }
       
        int GetCountOfAbilityData();
        AbilityData GetAbilityDataByIndex(int index);
        AbilityData GetAbilityDataByAbilityType(Common.AbilityType type);
        List<AbilityData> GetAbilityDataByRandom(List<Common.AbilityType> fix_list);
    }

    public interface ItemSubAbilityTableDataManager
    {
        int GetCountOfItemSubAbilityTableData();
        ItemSubAbilityTableData GetItemSubAbilityTableDataByIndex(int index);
        ItemSubAbilityTableData GetItemSubAbilityTableDataByID(int id);
    }
}
