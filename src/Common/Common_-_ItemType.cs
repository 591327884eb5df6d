/*
 * Defines item categories and the core item interfaces. ItemTableData holds static per-item rows,
 * and ItemInfo is an owned instance that points back to its row. ItemInfoManager holds all
 * instances, the inventory, equip slots, overlap binders, the smelter and the equiper, and raises
 * events as items change. ItemTableDataManager resolves rows by index or ID and maps item types to
 * item IDs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{   
    public enum ItemType
    {
        Unknown = -1,

        Equipment,
        Combinable,
        Consumable,
        Gem,
        Other,

        /// <summary>
        /// Max is 5, one past Other.
        /// </summary>
        Max
    }

    //--------------------------------------------//
    public interface ItemInfo
    {
        int uniqueID { get; }
        int itemID { get; }    
        Common.ItemType itemType { get; }
        Common.ItemInventoryType itemInventoryType { get; }
        ItemTableData itemTableData { get; }

        bool isEquiped { get; }

        bool isMaxLevel { get; }
        int enhanceLevel { get; }
        int level { get; }
        int grade { get; }
        int rarity { get; }

        bool isMaxCount { get; }
        int count { get; }
        int maxCount { get; }

        string name { get; }
        string description { get; }
    }

    public interface ItemInfoManager
    {   
        int GetCountOfItemInfo();
        ItemInfo GetItemInfoByIndex(int index);
        ItemInfo GetItemInfoByUniqueID(int unique_id);
        /// <summary>
        /// The class constraint lets T be an interface such as EquipmentItemInfo or GemItemInfo, so
        /// callers get typed lists without casting each element.
        /// </summary>
        List<T> GetItemInfoListByType<T>(Common.ItemType type) where T : class;
        List<T> GetItemInfoListByID<T>(int item_id) where T : class;

        ItemInventory inventory { get; }

        /// <summary>
        /// Equipment slots are created with no arguments, while gem slots need an item UID and a
        /// slot table ID; each kind is removed by its own unique ID.
        /// </summary>
        EquipmentItemEquipSlot CreateEquipmentItemEquipSlot();
        bool RemoveEquipmetItemEquipSlot(int unique_id);

        GemItemEquipSlot CreateGemItemEquipSlot(int item_uid, int slot_data_id);
        bool RemoveGemItemEquipSlot(int unique_id);

        EquipmentItemEquipSlot GetEquipmentItemEquipSlotByUID(int unique_id);
        GemItemEquipSlot GetGemItemEquipSlotByUID(int unique_id);

        ItemSmelter smelter { get; }
        ItemEquiper equiper { get; }

        ItemOverlapBinder GetItemOverlapBinderByItemID(int item_id);
        /// <summary>
        /// The generic form returns the binder as T, limited to reference types, for callers that
        /// want a more specific binder type.
        /// </summary>
        T GetItemOverlapBinderByItemID<T>(int item_id) where T : class;

        bool LevelUpInventory();

        /// <summary>
        /// Both methods take the same item ID and a long count, so a request can be checked with
        /// IsCreatableItem before CreateItemInfo carries it out and returns a list of ItemInfo.
        /// </summary>
        bool IsCreatableItem(int item_id, long count);
        List<ItemInfo> CreateItemInfo(int item_id, long count);
        
        bool RemoveItemInfoByUID(int uid);
        void RemoveItemInfoByItemList(List<ItemInfo> info_list);

        /// <summary>
        /// Each event type here is a delegate nested in ItemInfoManagerImpl, so handler signatures
        /// are defined on that concrete class and this interface cannot compile without it.
        /// </summary>
        event ItemInfoManagerImpl.OnCreateItem onCreateItem;
        event ItemInfoManagerImpl.OnRemoveItem onRemoveItem;
        event ItemInfoManagerImpl.OnSupplyBinder onSupplyBinder;
        event ItemInfoManagerImpl.OnConsumeBinder onConsumeBinder;
        event ItemInfoManagerImpl.OnCreateOtherItem onCreateOtherItem;
        event ItemInfoManagerImpl.OnChangeBattlePower onChangeBattlePower;
        event ItemInfoManagerImpl.OnSmelt onSmelt;
        event ItemInfoManagerImpl.OnEquipItemOfEquipmentEquipSlot onEquipItemOfEquipmentEquipSlot;
        event ItemInfoManagerImpl.OnEquipItemAllOfEquipmentEquipSlot onEquipItemAllOfEquipmentEquipSlot;
        event ItemInfoManagerImpl.OnUnEquipItemOfEquipmentEquipSlot onUnEquipItemOfEquipmentEquipSlot;
        event ItemInfoManagerImpl.OnUnEquipItemAllOfEquipmentEquipSlot onUnEquipItemAllOfEquipmentEquipSlot;
        event ItemInfoManagerImpl.OnChangeBattlePowerOfEquipmentEquipSlot onChangeBattlePowerOfEquipmentEquipSlot;
        event ItemInfoManagerImpl.OnEquipItemOfGemEquipSlot onEquipItemOfGemEquipSlot;
        event ItemInfoManagerImpl.OnUnEquipItemOfGemEquipSlot onUnEquipItemOfGemEquipSlot;
        event ItemInfoManagerImpl.OnUnEquipItemAllOfGemEquipSlot onUnEquipItemAllOfGemEquipSlot;
        event ItemInfoManagerImpl.OnChangeBattlePowerOfGemEquipSlot onChangeBattlePowerOfGemEquipSlot;
    }


    public interface ItemTableData
    {
        int itemID { get; }
        Common.ItemType itemType { get; }
        Common.ItemInventoryType itemInventoryType { get; }
        Common.CurrencyType salePriceType { get; }
        int salePrice { get; }
        int maxOverlapCount { get; }
        bool isOverlapable { get; }
        string name { get; }
        string description { get; }
        string iconPath { get; }
        Texture iconTexture { get; }
    }

    public interface ItemTableDataManager
    {
        int GetCountOfItemTableData();
        ItemTableData GetItemTableDataByIndex(int index);
        ItemTableData GetItemTableDataByID(int id);
        /// <summary>
        /// The generic overload returns the row as T, for callers that need a derived row such as
        /// EquipmentItemTableData or GemItemTableData.
        /// </summary>
        T GetItemTableDataByID<T>(int id) where T: class;

        List<int> GetCombinableItemIDListByType(Common.CombinableItemType combinable_type);
        int GetConsumableItemIDOfFirstByType(Common.ConsumableItemType consumable_type);
        int GetOtherItemIDOfFirstByType(Common.OtherItemType other_type);
        List<int> GetItemIDListByItemType(Common.ItemType item_type);
        bool IsInvalidItemID(int item_id);
    }
}
