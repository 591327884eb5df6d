/*
 * Models item level tables. Each row covers a band of experience, given both in absolute terms and
 * relative to the row, and carries the experience gained from a consumed item, its use cost and
 * the row's ability data. Groups look rows up by level and by absolute experience, and the manager
 * repeats those lookups with a leading group ID.
 */
namespace Common
{
    //--------------------------------------------//
    public interface ItemLevelTableData
    {
        int id { get; }
        int level { get; }
        bool isMaxLevel { get; }

        int absoluteMinExp { get; }
        int absoluteMaxExp { get; }
        int relativeMinExp { get; }
        int relativeMaxExp { get; }
        int relativeExp { get; }

        int materialGainExp { get; }
        Common.CurrencyType materialUsePriceType{ get; }
        int materialUsePrice { get; }

        bool ContainExp(int absolute_exp);

        int GetCountOfAbilityData();
        AbilityData GetAbilityDataByIndex(int index);
        AbilityData GetAbilityDataByAbilityType(Common.AbilityType type);
    }

    public interface ItemLevelTableDataGroup
    {
        int id { get; }
        int maxLevel { get; }

        ItemLevelTableData maxLevelTableData { get; }

        bool IsMaxLevel(int level);
        bool IsMaxLevelByExp(int absolute_exp);
        int GetCountOfItemLevelTableData();
        ItemLevelTableData GetItemLevelTableDataByIndex(int index);
        ItemLevelTableData GetItemLevelTableDataByLevel(int level);
        /// <summary>
        /// Finds a row by absolute experience rather than by level, pairing with ContainExp on each
        /// row.
        /// </summary>
        ItemLevelTableData GetItemLevelTableDataByExp(int absolute_exp);

        /// <summary>
        /// Returns an absolute experience figure for the level before the given one; the manager's
        /// version adds the group ID in front.
        /// </summary>
        int GetAbsoluteMaxExpOfPrevLevel(int level);
    }

    public interface ItemLevelTableDataManager
    {
        bool IsMaxLevel(int id, int level);
        bool IsMaxLevelByExp(int id, int absolute_exp);
        ItemLevelTableData GetMaxLevelTableData(int id);
        int GetCountOfItemLevelTableDataGroup();
        ItemLevelTableDataGroup GetItemLevelTableDataGroupByIndex(int index);
        ItemLevelTableDataGroup GetItemLevelTableDataGroupByID(int id);

        ItemLevelTableData GetItemLevelTableDataByIDAndLevel(int id, int level);
        ItemLevelTableData GetItemLevelTableDataByIDAndExp(int id, int absolute_exp);

        int GetAbsoluteMaxExpOfIDAndPrevLevel(int id, int level);
    }
}
