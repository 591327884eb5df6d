/*
 * Models the item inventory. ItemInventoryType sorts items into inventory categories.
 * ItemInventory exposes its current and next level rows, slot capacity and item lookups. The level
 * table manager and row types give each level's slot cap and the price of that level.
 */
using System.Collections.Generic;

namespace Common
{
    public enum ItemInventoryType
    {
        Unknown = -1,

        Weapon,
        Armor,
        Accessory,
        Gem,
        Other,

        /// <summary>
        /// Max is 5, one past Other.
        /// </summary>
        Max
    }

    //--------------------------------------------//
    public interface ItemInventory
    {
        int level { get; }
        int maxSlotCount { get; }
        int leftSlotCount { get; }
        int addSlotCount { get; }

        bool isMaxCount { get; }

        ItemInventoryLevelTableData inventoryLevelTableData { get; }
        ItemInventoryLevelTableData nextInventoryLevelData { get; }

        int GetCountOfItemInfo();
        ItemInfo GetItemInfoByIndex(int index);
        ItemInfo GetItemInfoByUID(int unique_id);
        List<ItemInfo> GetItemInfoListByInventoryType(Common.ItemInventoryType type);

        bool IsInventoryItem(int item_id);
        /// <summary>
        /// IsAddable takes both an item ID and a count, so one call can check capacity for several
        /// items at once.
        /// </summary>
        bool IsAddable(int item_id, int count);
    }

    public interface ItemInventoryLevelTableDataManager
    {
        int maxLevel { get; }
        ItemInventoryLevelTableData maxLevelTableData { get; }

        bool IsMaxLevel(int level);
        int GetCountOfItemInventoryLevelTableData();
        ItemInventoryLevelTableData GetItemInventoryLevelTableDataByIndex(int index);
        ItemInventoryLevelTableData GetItemInventoryLevelTableDataByLevel(int level);
        ItemInventoryLevelTableData GetNextItemInventoryLevelTableDataByLevel(int level);
    }

    public interface ItemInventoryLevelTableData
    {
        int level { get; }
        bool isMaxLevel { get; }
        int maxSlotCount { get; }

        Common.CurrencyType priceType { get; }
        int price { get; }
    }
}
