/*
 * Loads item limit-break level data from the ItemLimitbreakLevel XML table and answers level
 * lookups for each item id. Each XML row becomes one ItemLimitbreakLevelTableDataImpl. Rows that
 * share an id are gathered into one ItemLimitbreakLevelTableDataGroupImpl, which indexes them by
 * level and in parse order and tracks the highest level as its max entry. The manager holds the
 * groups by id and in creation order, forwards id-and-level queries to the matching group, and
 * returns null or 0 for an unknown id. A group is created only right before its first row is
 * added, so every group the manager holds has a max entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Utility;
using UnityEngine;

namespace Common
{
    public class ItemLimitbreakLevelTableDataImpl : ItemLimitbreakLevelTableData
    {
        private Int32 id_ = 0;
        private Int32 limitbreak_level_ = 0;
        /// <summary>
        /// Set by the owning group: true only on the entry that currently has the highest level.
        /// </summary>
        private Boolean max_level_ = false;
        private Int32 increase_max_level_ = 0;
        private Int32 decrease_material_count_ = 0;
        private CurrencyType price_type_ = Common.CurrencyType.Unknown;
        private Int32 price_ = 0;

        public ItemLimitbreakLevelTableDataImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public Int32 limitbreakLevel
        {
            get { return limitbreak_level_; }
            set { limitbreak_level_ = value; }
        }

        public Boolean isMaxLevel
        {
            get { return max_level_; }
            set { max_level_ = value; }
        }

        public Int32 increaseMaxLevel
        {
            get { return increase_max_level_; }
            set { increase_max_level_ = value; }
        }

        /// <summary>
        /// Backed by decrease_material_count_; ParseItem always sets it to 1.
        /// </summary>
        public Int32 materialCount
        {
            get { return decrease_material_count_; }
            set { decrease_material_count_ = value; }
        }

        public CurrencyType priceType
        {
            get { return price_type_; }
            set { price_type_ = value; }
        }

        public Int32 price
        {
            get { return price_; }
            set { price_ = value; }
        }
    }

    public class ItemLimitbreakLevelTableDataGroupImpl : ItemLimitbreakLevelTableDataGroup
    {
        private Int32 id_ = 0;
        /// <summary>
        /// Entry with the highest level added so far. It is null only before the first
        /// AddLimitbreakData call, and until then maxLevel and IsMaxLevel cannot be used.
        /// </summary>
        private ItemLimitbreakLevelTableDataImpl max_level_table_data_ = null;
        /// <summary>
        /// Entries in the order they were added, which is not necessarily sorted by level.
        /// </summary>
        private List<ItemLimitbreakLevelTableDataImpl> data_list_ = new List<ItemLimitbreakLevelTableDataImpl>();
        private Dictionary<Int32, ItemLimitbreakLevelTableDataImpl> data_dict_ = new Dictionary<Int32, ItemLimitbreakLevelTableDataImpl>();

        public ItemLimitbreakLevelTableDataGroupImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public Int32 maxLevel
        {
            get { return max_level_table_data_.limitbreakLevel; }
        }

        public ItemLimitbreakLevelTableData maxLevelTableData
        {
            get { return max_level_table_data_; }
        }

        public Boolean IsMaxLevel(Int32 level)
        {
            // Any level at or above the highest known level counts as max. For example, with a max
            // of 5, both 5 and 7 return true.
            return level >= max_level_table_data_.limitbreakLevel;
        }

        public Int32 GetCountOfItemlimitbreakTableData()
        {
            return data_list_.Count;
        }

        public ItemLimitbreakLevelTableData GetItemLimitbreakTableDataByIndex(Int32 index)
        {
            if (index < data_list_.Count)
                return data_list_[index];
            return null;
        }

        public ItemLimitbreakLevelTableData GetItemLimitbreakTableDataByLevel(Int32 level)
        {
            ItemLimitbreakLevelTableDataImpl table_data = null;
            if (data_dict_.TryGetValue(level, out table_data))
                return table_data;
            // A missing level at or above the max maps to the max entry. With levels 1, 2 and 3,
            // level 5 gives the level-3 entry, while level 0 or a gap in the levels gives null.
            if (IsMaxLevel(level))
                return max_level_table_data_;
            return null;
        }

        public ItemLimitbreakLevelTableData GetNextItemLimitbreakTableDataByLevel(Int32 level)
        {
            // Next means the following entry in add order. With the list 1, 2, 3, level 2 gives
            // level 3. Level 3 has no successor but is max, so it returns itself. A level that
            // isn't in the list makes the index -1, so the first entry is returned.
            var index = data_list_.FindIndex((x) => { return x.limitbreakLevel == level; });
            if (index + 1 < data_list_.Count)
                return data_list_[index + 1];
            if (IsMaxLevel(level))
                return max_level_table_data_;
            return null;
        }

        public void AddLimitbreakData(ItemLimitbreakLevelTableDataImpl limitbreak_data)
        {
            ItemLimitbreakLevelTableDataImpl data = null;
            // Only the first entry for a level is stored. A later entry with the same level is
            // dropped, and data then points at the stored entry instead.
            if (!data_dict_.TryGetValue(limitbreak_data.limitbreakLevel, out data))
            {
                data = limitbreak_data;
                data_dict_.Add(data.limitbreakLevel, data);
                data_list_.Add(data);
            }
            // Moves the max flag to the new entry when its level is higher. For example, adding
            // levels 1, 3 and 2 leaves level 3 flagged and clears the flag on level 1.
            if (max_level_table_data_ == null || maxLevel < data.limitbreakLevel)
            {
                if (max_level_table_data_ != null)
                    max_level_table_data_.isMaxLevel = false;
                max_level_table_data_ = data;
                if (max_level_table_data_ != null)
                    max_level_table_data_.isMaxLevel = true;
            }
        }
    }

    public class ItemLimitbreakLevelTableDataManagerImpl : GameTable<ItemLimitbreakLevelTableDataManager>,
        ItemLimitbreakLevelTableDataManager
    {
        private List<ItemLimitbreakLevelTableDataGroupImpl> group_list_ = new List<ItemLimitbreakLevelTableDataGroupImpl>();
        private Dictionary<Int32, ItemLimitbreakLevelTableDataGroupImpl> group_dict_ = new Dictionary<Int32, ItemLimitbreakLevelTableDataGroupImpl>();

        public ItemLimitbreakLevelTableDataManagerImpl() { }

        public override GameTableType[] types
        {
            get { return new GameTableType[] { GameTableType.ItemLimitbreakLevel }; }
        }

        public Boolean IsMaxLevel(Int32 id, Int32 level)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            // Unknown ids report false rather than throwing.
            return group_dict_.TryGetValue(id, out group) && group.IsMaxLevel(level);
        }

        public Int32 GetMaxLevel(Int32 id)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.maxLevel;
            return 0;
        }

        public ItemLimitbreakLevelTableData GetMaxLevelTableData(Int32 id)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.maxLevelTableData;
            return null;
        }

        public Int32 GetCountOfItemLimitbreakLevelTableDataGroup()
        {
            return group_list_.Count;
        }

        public ItemLimitbreakLevelTableDataGroup GetItemLimitbreakLevelTableDataGroupByIndex(Int32 index)
        {
            if (index < group_list_.Count)
                return group_list_[index];
            return null;
        }

        public ItemLimitbreakLevelTableDataGroup GetItemLimitbreakLevelTableDataGroupByID(Int32 id)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group;
            return null;
        }

        public ItemLimitbreakLevelTableData GetItemLimitbreakLevelTableDataByIDAndLevel(Int32 id, Int32 level)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.GetItemLimitbreakTableDataByLevel(level);
            return null;
        }

        public ItemLimitbreakLevelTableData GetNextItemLimitbreakLevelTableDataByIDAndLevel(Int32 id, Int32 level)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.GetNextItemLimitbreakTableDataByLevel(level);
            return null;
        }

        public ItemLimitbreakLevelTableData GetFirstLimitbreakTableDataByID(Int32 id)
        {
            ItemLimitbreakLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.GetItemLimitbreakTableDataByIndex(0);
            // Index 0 is the first row parsed for this id, which is the lowest level only if the
            // rows are ordered that way.
            return null;
        }

        public override void ParseItem(Int32 index, XmlReader reader)
        {
            String id = reader.GetAttribute("id");
            String limitbreak_level = reader.GetAttribute("limitbreak_level");
            String increase_max_level = reader.GetAttribute("increase_max_level");
            String price = reader.GetAttribute("price");

            ItemLimitbreakLevelTableDataImpl table_data = new ItemLimitbreakLevelTableDataImpl();
            table_data.id = id.ToInt();
            table_data.limitbreakLevel = limitbreak_level.ToInt();
            table_data.increaseMaxLevel = increase_max_level.ToInt();
            // Material count and currency are fixed here rather than read from the row.
            table_data.materialCount = 1;
            table_data.priceType = Common.CurrencyType.Coin;
            table_data.price = price.ToInt();

            ItemLimitbreakLevelTableDataGroupImpl group = null;
            // Rows with the same id accumulate in one group, and the first such row creates it.
            if(!group_dict_.TryGetValue(table_data.id, out group))
            {
                group = new ItemLimitbreakLevelTableDataGroupImpl();
                group.id = table_data.id;
                group_dict_.Add(group.id, group);
                group_list_.Add(group);
            }
            group.AddLimitbreakData(table_data);
        }
    }
}
