/*
 * Loads item property level data from the ItemPropertyLevel XML table. Each row gives a level, a
 * property with its activation type and ability, a string-table name and description, and a price.
 * Rows that share an id form one ItemPropertyLevelTableDataGroupImpl, which indexes them by level
 * and in parse order and keeps the highest level as its max entry. The manager holds the groups by
 * id and in creation order, forwards id-and-level queries to them, and returns null or 0 for
 * unknown ids. Level and next-level lookups resolve any level at or above the max to the max
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Utility;
using UnityEngine;

namespace Common
{
    public class ItemPropertyLevelTableDataImpl : ItemPropertyLevelTableData
    {
        private Int32 id_ = 0;
        private Int32 property_level_ = 0;
        /// <summary>
        /// Set by the owning group: true only on the entry with the group's highest level.
        /// </summary>
        private Boolean max_level_ = false;
        /// <summary>
        /// Holds the activation type and the ability that description and
        /// GetAbilityDataByAbilityType read from.
        /// </summary>
        private PropertyData property_data_;
        private Int32 material_count_ = 0;
        private CurrencyType price_type_ = Common.CurrencyType.Unknown;
        private Int32 price_ = 0;
        private String name_ = String.Empty;
        private String description_ = String.Empty;

        public ItemPropertyLevelTableDataImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public Int32 propertyLevel
        {
            get { return property_level_; }
            set { property_level_ = value; }
        }

        public Boolean isMaxLevel
        {
            get { return max_level_; }
            set { max_level_ = value; }
        }

        public PropertyData propertyData
        {
            get { return property_data_; }
            set { property_data_ = value; }
        }

        public Int32 materialCount
        {
            get { return material_count_; }
            set { material_count_ = value; }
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

        public string name
        {
            // The stored name is a string table key, and each read resolves it.
            get { return Common.StringTable.Get(name_); }
            set { name_ = value; }
        }

        public string description
        {
            // Treats the stored description as a string-table format string and fills it with the
            // ability's value text first, then its type text.
            get { return Common.StringTable.Format(description_, new object[] { propertyData.abilityData.ToAbilityValueString(), propertyData.abilityData.ToAbilityTypeString() }); }
            set { description_ = value; }
        }

        /// <summary>
        /// Returns the ability's value through its explicit Double conversion when the type
        /// matches, and 0 for any other type.
        /// </summary>
        public Double GetAbilityDataByAbilityType(AbilityType ability_type)
        {
            var data = propertyData;
            if (data.abilityData.IsEqualType(ability_type))
                return (Double)propertyData.abilityData;
            return 0d;
        }
    }

    public class ItemPropertyLevelTableDataGroupImpl : ItemPropertyLevelTableDataGroup
    {
        private Int32 id_ = 0;
        /// <summary>
        /// Highest-level entry so far. It stays null until AddPropertyData first runs, so maxLevel
        /// and IsMaxLevel need at least one entry.
        /// </summary>
        private ItemPropertyLevelTableDataImpl max_level_data_ = null;
        /// <summary>
        /// Entries in add order, not sorted by level; index 0 is the first row parsed for this id.
        /// </summary>
        private List<ItemPropertyLevelTableDataImpl> data_list_ = new List<ItemPropertyLevelTableDataImpl>();
        private Dictionary<Int32, ItemPropertyLevelTableDataImpl> data_dict_ = new Dictionary<Int32, ItemPropertyLevelTableDataImpl>();

        public ItemPropertyLevelTableDataGroupImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public Int32 maxLevel
        {
            get { return max_level_data_.propertyLevel; }
        }

        public ItemPropertyLevelTableData maxLevelTableData
        {
            get { return max_level_data_; }
        }

        public Boolean IsMaxLevel(Int32 level)
        {
            // Levels at or above the max all count as max. For example, a max of 4 makes both 4
            // and 9 true.
            return level >= max_level_data_.propertyLevel;
        }

        public Int32 GetCountOfItemPropertyLevelTableData()
        {
            return data_list_.Count;
        }

        public ItemPropertyLevelTableData GetItemPropertyLevelTableDataByIndex(Int32 index)
        {
            if (index < data_list_.Count)
                return data_list_[index];
            return null;
        }

        public ItemPropertyLevelTableData GetItemPropertyLevelTableDataByLevel(Int32 level)
        {
            ItemPropertyLevelTableDataImpl table_data = null;
            if (data_dict_.TryGetValue(level, out table_data))
                return table_data;
            // Tries the exact level first. A missing level at or above the max gives the max
            // entry, and a lower missing level gives null.
            if (IsMaxLevel(level))
                return max_level_data_;
            return null;
        }

        public ItemPropertyLevelTableData GetNextItemPropertyLevelTableDataByLevel(Int32 level)
        {
            // Next follows add order. A level with no match yields index -1 and therefore the
            // first entry. The last entry's level is the max, so that entry returns itself.
            var index = data_list_.FindIndex((x) => { return x.propertyLevel == level;});
            if (index + 1 < data_list_.Count)
                return data_list_[index + 1];
            if (IsMaxLevel(level))
                return max_level_data_;
            return null;
        }

        public void AddPropertyData(ItemPropertyLevelTableDataImpl property_data)
        {
            ItemPropertyLevelTableDataImpl data = null;
            // Keeps only the first entry for each level. A repeated level is not stored, and data
            // refers to the existing entry instead.
            if (!data_dict_.TryGetValue(property_data.propertyLevel, out data))
            {
                data = property_data;
                data_dict_.Add(data.propertyLevel, data);
                data_list_.Add(data);
            }
            // Moves the isMaxLevel flag whenever a higher level arrives, so only one entry carries
            // it at a time.
            if (max_level_data_ == null || maxLevel < data.propertyLevel)
            {
                if (max_level_data_ != null)
                    max_level_data_.isMaxLevel = false;
                max_level_data_ = data;
                if (max_level_data_ != null)
                    max_level_data_.isMaxLevel = true;
            }
        }
    }

    public class ItemPropertyLevelTableDataManagerImpl : GameTable<ItemPropertyLevelTableDataManager>,
        ItemPropertyLevelTableDataManager
    {
        private List<ItemPropertyLevelTableDataGroupImpl> group_list_ = new List<ItemPropertyLevelTableDataGroupImpl>();
        private Dictionary<Int32, ItemPropertyLevelTableDataGroupImpl> group_dict_ = new Dictionary<Int32, ItemPropertyLevelTableDataGroupImpl>();

        public ItemPropertyLevelTableDataManagerImpl() { }

        public override GameTableType[] types
        {
            get { return new GameTableType[] { GameTableType.ItemPropertyLevel }; }
        }

        public Boolean IsMaxLevel(Int32 id, Int32 level)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            // Returns false for an unknown id.
            return group_dict_.TryGetValue(id, out group) && group.IsMaxLevel(level);
        }

        public Int32 GetMaxLevel(Int32 id)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.maxLevel;
            return 0;
        }

        public ItemPropertyLevelTableData GetMaxLevelTableData(Int32 id)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.maxLevelTableData;
            return null;
        }

        public Int32 GetCountOfItemPropertyLevelTableDataGroup()
        {
            return group_list_.Count;
        }

        public ItemPropertyLevelTableDataGroup GetItemPropertyLevelTableDataGroupByIndex(Int32 index)
        {
            if (index < group_list_.Count)
                return group_list_[index];
            return null;
        }

        public ItemPropertyLevelTableDataGroup GetItemPropertyLevelTableDataGroupByID(Int32 id)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group;
            return null;
        }

        public ItemPropertyLevelTableData GetItemPropertyLevelTableDataByIDAndLevel(Int32 id, Int32 level)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.GetItemPropertyLevelTableDataByLevel(level);
            return null;
        }

        public ItemPropertyLevelTableData GetNextItemPropertyLevelTableDataByIDAndLevel(Int32 id, Int32 level)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.GetNextItemPropertyLevelTableDataByLevel(level);
            return null;
        }

        public ItemPropertyLevelTableData GetFirstPropertyLevelTableDataByID(Int32 id)
        {
            ItemPropertyLevelTableDataGroupImpl group = null;
            if (group_dict_.TryGetValue(id, out group))
                return group.GetItemPropertyLevelTableDataByIndex(0);
            return null;
        }

        public override void ParseItem(Int32 index, XmlReader reader)
        {
            String id = reader.GetAttribute("id");
            String name = reader.GetAttribute("name");
            String description = reader.GetAttribute("description");
            String property_level = reader.GetAttribute("property_level");
            // active_type becomes the property's activation type, and ability_type with
            // ability_value forms its ability.
            String active_type = reader.GetAttribute("active_type");
            String ability_type = reader.GetAttribute("ability_type");
            String ability_value = reader.GetAttribute("ability_value");
            String price = reader.GetAttribute("price");

            ItemPropertyLevelTableDataImpl table_data = new ItemPropertyLevelTableDataImpl();
            table_data.id = id.ToInt();
            // Name and description are stored as given and only resolved through the string table
            // when read.
            table_data.name = name;
            table_data.description = description;
            table_data.propertyLevel = property_level.ToInt();
            // Material count and price currency are fixed here rather than read from the row.
            table_data.materialCount = 1;
            table_data.propertyData = new PropertyData(active_type.ToPropertyActiveType(), new AbilityData(ability_type.ToAbilityType(), ability_value.ToDouble()));
            table_data.priceType = Common.CurrencyType.Coin;
            table_data.price = price.ToInt();

            ItemPropertyLevelTableDataGroupImpl group = null;
            // The first row for an id creates its group, and later rows join it.
            if (!group_dict_.TryGetValue(table_data.id, out group))
            {
                group = new ItemPropertyLevelTableDataGroupImpl();
                group.id = table_data.id;
                group_dict_.Add(group.id, group);
                group_list_.Add(group);
            }
            group.AddPropertyData(table_data);
        }
    }
}
