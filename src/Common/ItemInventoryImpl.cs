/*
 * Tracks the items held in a leveled inventory and how many slots they use. Each added item is
 * kept in three places that AddItemInfo and RemoveItemInfo update together: an ordered list, a map
 * by unique ID and lists grouped by inventory type. The slot capacity comes from the level table
 * for the current level, and each stored item takes one slot. Init must supply the owning manager
 * before IsAddable is used, because the owner supplies the stack rules for an item ID. Only the
 * level is written to or read from JSON.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Common
{
    public class ItemInventoryImpl : ItemInventory
    {
        /// <summary>
        /// Set by Init and cleared by UnInit; IsAddable dereferences it to look up stacking rules.
        /// </summary>
        private ItemInfoManagerImpl owner_;

        // 阶段
        private int                         level_      = 1;
        /// <summary>
        /// Cached row for level_, reloaded by inventoryLevelTableData whenever its level no longer
        /// matches level_.
        /// </summary>
        private ItemInventoryLevelTableData level_table_data_;

        // 道具信息
        private List<ItemInfo>                    info_list_      = new List<ItemInfo>();
        private Dictionary<int, ItemInfo>         info_dict_      = new Dictionary<int, ItemInfo>();
        /// <summary>
        /// Items grouped by their itemInventoryType; a group's list is created the first time an
        /// item of that type is added.
        /// </summary>
        private Dictionary<ItemInventoryType, List<ItemInfo>> inven_info_dict_ = new Dictionary<ItemInventoryType, List<ItemInfo>>();

        // ItemInventory接口
        public int level
        {
            get
            {
                return level_;
            }
            set
            {
                level_ = value;
            }
        }

        public int maxLevel
        {
            get
            {
                return GameTable<ItemInventoryLevelTableDataManager>.instance.maxLevel;
            }
        }

        public bool isMaxLevel
        {
            get
            {
                return GameTable<ItemInventoryLevelTableDataManager>.instance.IsMaxLevel(level);
            }
        }

        /// <summary>
        /// 最大槽数
        /// </summary>
        public int maxSlotCount
        {
            get
            {
                return inventoryLevelTableData.maxSlotCount;
            }
        }

        /// <summary>
        /// 剩余槽数
        /// </summary>
        public int leftSlotCount
        {
            get
            {
                // For example, 30 slots at this level with 28 stored items leaves 2.
                return maxSlotCount - info_list_.Count;
            }
        }

        /// <summary>
        /// 能增加的槽数
        /// </summary>
        public int addSlotCount
        {
            get
            {
                // Slots gained by the next level, e.g. a next-level maximum of 40 against a
                // current 30 gives 10.
                return nextInventoryLevelData.maxSlotCount - maxSlotCount;
            }
        }

        public bool isMaxCount
        {
            get
            {
                return 0 == leftSlotCount;
            }
        }

        public ItemInventoryLevelTableData inventoryLevelTableData
        {
            get
            {
                // The level setter does not touch the cache, so a changed level is detected here
                // by comparing the cached row's level and the row is fetched again.
                if (level_table_data_ == null || level_table_data_.level != level_)
                {
                    level_table_data_ = GameTable<ItemInventoryLevelTableDataManager>.instance.GetItemInventoryLevelTableDataByLevel(level_);
                }

                return level_table_data_;
            }
        }

        public ItemInventoryLevelTableData nextInventoryLevelData
        {
            get
            {
                return GameTable<ItemInventoryLevelTableDataManager>.instance.GetNextItemInventoryLevelTableDataByLevel(level_);
            }
        }

        public void Init(ItemInfoManagerImpl owner)
        {
            owner_ = owner;
        }

        public void UnInit()
        {
            info_list_.Clear();
            info_dict_.Clear();
            inven_info_dict_.Clear();
            owner_ = null;
        }

        /// <summary>
        /// 获取持有的道具信息数量
        /// </summary>
        public int GetCountOfItemInfo()
        {
            return info_list_.Count;
        }

        /// <summary>
        /// 根据索引获取道具信息
        /// </summary>
        public ItemInfo GetItemInfoByIndex(int index)
        {
            // An index at or past Count yields null instead of throwing.
            if (index < info_list_.Count)
            {
                return info_list_[index];
            }

            return null;
        }

        /// <summary>
        /// 根据道具UID获取道具信息
        /// </summary>
        public ItemInfo GetItemInfoByUID(int unique_id)
        {
            ItemInfo info = null;
            if (info_dict_.TryGetValue(unique_id, out info))
            {
                return info;
            }

            return null;
        }

        public List<ItemInfo> GetItemInfoListByInventoryType(ItemInventoryType type)
        {
            List<ItemInfo> list = null;
            if (inven_info_dict_.TryGetValue(type, out list))
            {
                // ConvertAll with an identity function returns a new list, so callers can add to
                // or remove from it without changing the stored group.
                return list.ConvertAll((ItemInfo v) => { return v; });
            }

            // An inventory type with no group yet gives a fresh empty list, never null.
            return new List<ItemInfo>();
        }

        /// <summary>
        /// 根据道具ID判断是否是背包管理中的道具
        /// </summary>
        public bool IsInventoryItem(int item_id)
        {
            var item_table_data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
            if (item_table_data == null)
            {
                // 找不到道具数据
                return false;
            }

            // Items whose table row has the Unknown inventory type are not managed here.
            return ItemInventoryType.Unknown != item_table_data.itemInventoryType;
        }

        /// <summary>
        /// 计算是否可以增加指定ID指定数量的道具,主要用来计算背包空间够不够
        /// </summary>
        public bool IsAddable(int item_id, int count)
        {
            if (!IsInventoryItem(item_id))
            {
                return false;
            }

            int calc_count = count;

            // With stacking rules, adding count units may fill existing stacks, so the binder
            // converts it to the number of new items (slots) that would be created; without a
            // binder every unit counts as one slot.
            ItemOverlapBinder binder = owner_.GetItemOverlapBinderByItemID(item_id);
            if (binder != null)
            {
                calc_count = binder.GetCountOfCreateItemWhenAddition(count);
            }
            
            // E.g. 2 free slots and a binder reporting 3 new items gives false.
            return leftSlotCount >= calc_count;
        }

        /// <summary>
        /// 增加道具
        /// </summary>
        public bool AddItemInfo(ItemInfo item_info)
        {
            if (!IsInventoryItem(item_info.itemID))
            {
                return false;
            }

            List<ItemInfo> list = null;
            if (!inven_info_dict_.TryGetValue(item_info.itemInventoryType, out list))
            {
                list = new List<ItemInfo>();
                inven_info_dict_.Add(item_info.itemInventoryType, list);
            }
            // Adds to the type group first, then to the flat list and the ID map; Dictionary.Add
            // throws if the uniqueID is already present.
            list.Add(item_info);

            info_list_.Add(item_info);
            info_dict_.Add(item_info.uniqueID, item_info);

            return true;
        }

        /// <summary>
        /// 移除道具
        /// </summary>
        public void RemoveItemInfo(ItemInfo item_info)
        {
            // Removing an item that is not stored has no effect on any of the three collections.
            info_list_.Remove(item_info);
            info_dict_.Remove(item_info.uniqueID);

            List<ItemInfo> list = null;
            if (inven_info_dict_.TryGetValue(item_info.itemInventoryType, out list))
            {
                list.Remove(item_info);
            }
        }

        /// <summary>
        /// 升级
        /// </summary>
        public bool LevelUp()
        {
            if (isMaxLevel)
            {
                return false;
            }

            // Takes the level number from the next table row rather than adding one, so gaps in
            // the table's levels are followed.
            level_ = nextInventoryLevelData.level;
            return true;
        }

        /// <summary>
        /// 持久化到JsonData
        /// </summary>
        public JsonData SaveToJsonData()
        {
            JsonData jdata = new JsonData();
            // Items themselves are not saved here; only the level.
            jdata["level"] = level_;

            return jdata;
        }

        /// <summary>
        /// 从JsonData读取
        /// </summary>
        public bool LoadFromJsonData(JsonData jdata)
        {
            if (jdata == null)
            {
                return false;
            }

            // When the entry is null the current level_ is kept.
            if (jdata["level"] != null)
            {
                level_ = (int)jdata["level"];
            }

            return true;
        }
    }
}
