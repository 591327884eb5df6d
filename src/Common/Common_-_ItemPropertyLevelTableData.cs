/*
 * Models property-level tables as a manager of groups keyed by ID. Each group holds per-level rows
 * with the level, attached PropertyData, material count, price and display strings. Rows answer
 * ability values by ability type as a plain double, not as AbilityData objects the way level and
 * sub-ability rows do.
 */
namespace Common
{
    //--------------------------------------------//
    public interface ItemPropertyLevelTableData
    {
        int id { get; }
        int propertyLevel { get; }
        bool isMaxLevel { get; }

        PropertyData propertyData { get; }

        int materialCount { get; }
        Common.CurrencyType priceType { get; }
        int price { get; }

        string name { get; }
        string description { get; }

        /// <summary>
        /// The result is a double, so there is no null to check when a type is missing.
        /// </summary>
        double GetAbilityDataByAbilityType(Common.AbilityType ability_type);
    }

    public interface ItemPropertyLevelTableDataGroup
    {
        int id { get; }
        int maxLevel { get; }

        ItemPropertyLevelTableData maxLevelTableData { get; }

        bool IsMaxLevel(int level);
        int GetCountOfItemPropertyLevelTableData();
        ItemPropertyLevelTableData GetItemPropertyLevelTableDataByIndex(int index);
        ItemPropertyLevelTableData GetItemPropertyLevelTableDataByLevel(int level);
        ItemPropertyLevelTableData GetNextItemPropertyLevelTableDataByLevel(int level);
    }

    public interface ItemPropertyLevelTableDataManager
    {
        bool IsMaxLevel(int id, int level);
        int GetMaxLevel(int id);
        ItemPropertyLevelTableData GetMaxLevelTableData(int id);
        int GetCountOfItemPropertyLevelTableDataGroup();
        ItemPropertyLevelTableDataGroup GetItemPropertyLevelTableDataGroupByIndex(int index);
        ItemPropertyLevelTableDataGroup GetItemPropertyLevelTableDataGroupByID(int id);

        ItemPropertyLevelTableData GetItemPropertyLevelTableDataByIDAndLevel(int id, int level);
        ItemPropertyLevelTableData GetNextItemPropertyLevelTableDataByIDAndLevel(int id, int level);
        /// <summary>
        /// Together with GetMaxLevel and GetMaxLevelTableData, this gives both ends of a group's
        /// levels from its ID without fetching the group.
        /// </summary>
        ItemPropertyLevelTableData GetFirstPropertyLevelTableDataByID(int id);
    }
}
