/*
 * Models enhance-level tables in three tiers. A manager holds groups keyed by ID, and each group
 * holds per-level rows. Each row carries its level, a down level, material, protection-material
 * and price costs, a success probability and an ability increase. Both managers and groups offer
 * lookups by index for enumeration, and by level or next level for single upgrade steps.
 */
namespace Common
{
    //--------------------------------------------//
    public interface ItemEnhanceLevelTableData
    {
        int id { get; }
        int enhanceLevel { get; }
        int downLevel { get; }
        bool isMaxLevel { get; }

        int materialItemCount { get; }
        int materialProtectItemCount { get; }
        Common.CurrencyType priceType { get; }
        int price { get; }
        float probability { get; }

        double increaseAbility { get; }

        bool isSuccessGacha { get; }
    }

    public interface ItemEnhanceLevelTableDataGroup
    {
        int id { get; }
        int maxLevel { get; }

        ItemEnhanceLevelTableData maxLevelTableData { get; }

        bool IsMaxLevel(int level);
        int GetCountOfItemEnhanceLevelTableData();
        ItemEnhanceLevelTableData GetItemEnhanceLevelTableDataByIndex(int index);
        ItemEnhanceLevelTableData GetItemEnhanceLevelTableDataByLevel(int level);
        ItemEnhanceLevelTableData GetNextItemEnhanceLevelTableDataByLevel(int level);
    }

    public interface ItemEnhanceLevelTableDataManager
    {
        bool IsMaxLevel(int id, int level);
        ItemEnhanceLevelTableData GetMaxLevelTableData(int id);
        int GetCountOfItemEnhanceLevelTableDataGroup();
        ItemEnhanceLevelTableDataGroup GetItemEnhanceLevelTableDataGroupByIndex(int index);
        ItemEnhanceLevelTableDataGroup GetItemEnhanceLevelTableDataGroupByID(int id);

        /// <summary>
        /// These two mirror the group's by-level and next-level lookups but also take the group ID,
        /// so callers need not fetch the group first.
        /// </summary>
        ItemEnhanceLevelTableData GetItemEnhanceLevelTableDataByIDAndLevel(int id, int enhance_level);
        ItemEnhanceLevelTableData GetNextItemEnhanceLevelTableData(int id, int enhance_level);
    }
}
