/*
 * Models limit-break tables as a manager of groups keyed by ID. Each group holds per-level rows
 * giving the level, a max-level increase, a material count and a price. Besides by-level and
 * next-level lookups, the manager returns a group's max level, its max-level row and its first
 * row, all by ID.
 */
namespace Common
{
    //--------------------------------------------//
    public interface ItemLimitbreakLevelTableData
    {
        int id { get; }
        int limitbreakLevel { get; }
        int increaseMaxLevel { get; }
        bool isMaxLevel { get; }

        int materialCount { get; }
        Common.CurrencyType priceType { get; }
        int price { get; }
    }

    public interface ItemLimitbreakLevelTableDataGroup
    {
        int id { get; }
        int maxLevel { get; }

        ItemLimitbreakLevelTableData maxLevelTableData { get; }

        bool IsMaxLevel(int level);
        /// <summary>
        /// GetCountOfItemlimitbreakTableData and the two by-level methods below leave Level out of
        /// their names, unlike the manager's ByIDAndLevel methods, so a search by name has to try
        /// both spellings.
        /// </summary>
        int GetCountOfItemlimitbreakTableData();
        ItemLimitbreakLevelTableData GetItemLimitbreakTableDataByIndex(int index);
        ItemLimitbreakLevelTableData GetItemLimitbreakTableDataByLevel(int level);
        ItemLimitbreakLevelTableData GetNextItemLimitbreakTableDataByLevel(int level);
    }

    public interface ItemLimitbreakLevelTableDataManager
    {
        bool IsMaxLevel(int id, int level);
        int GetMaxLevel(int id);
        ItemLimitbreakLevelTableData GetMaxLevelTableData(int id);
        int GetCountOfItemLimitbreakLevelTableDataGroup();
        ItemLimitbreakLevelTableDataGroup GetItemLimitbreakLevelTableDataGroupByIndex(int index);
        ItemLimitbreakLevelTableDataGroup GetItemLimitbreakLevelTableDataGroupByID(int id);

        ItemLimitbreakLevelTableData GetItemLimitbreakLevelTableDataByIDAndLevel(int id, int level);
        ItemLimitbreakLevelTableData GetNextItemLimitbreakLevelTableDataByIDAndLevel(int id, int level);

        ItemLimitbreakLevelTableData GetFirstLimitbreakTableDataByID(int id);
    }
}
