/*
 * Holds item-set bonus data loaded from the ItemSetAbility XML table and serves it to callers by
 * index or by id. ItemSetAbilityTableDataManagerImpl keeps every entry in two places: a dictionary
 * by id and a list in creation order. ParseItem fills in an entry's name and bonus abilities, and
 * AddEquipmentItemDataToSetAbilityData attaches the member equipment. Both paths create a missing
 * entry on demand, so equipment can be linked before or after its table row is parsed. Each entry
 * pairs its abilities with the number of set pieces they need, kept sorted by that number, so
 * callers can collect every bonus reached at a given piece count.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Utility;
using UnityEngine;

namespace Common
{
    public class ItemSetAbilityTableDataImpl : ItemSetAbilityTableData
    {
        private Int32 id_ = 0;
        private String name_ = String.Empty;
        /// <summary>
        /// Holds one reference per slot of each member item's equipment type, so an item can appear
        /// more than once and the count reflects slots rather than distinct items.
        /// </summary>
        private List<EquipmentItemTableData> set_item_id_list_ = new List<EquipmentItemTableData>();
        /// <summary>
        /// Pairs of required piece count and ability, kept in ascending order of count by
        /// SetAbilityList.
        /// </summary>
        private List<Utility.Tuple<Int32, AbilityData>> ability_data_list_ = new List<Utility.Tuple<Int32, AbilityData>>();

        public ItemSetAbilityTableDataImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public String name
        {
            // The stored value is a key, and each read resolves it through StringTable.Get.
            get { return Common.StringTable.Get(name_); }
            set { name_ = value != null ? value : String.Empty; }
        }

        public Int32 GetCountOfSetEquipmentItemData()
        {
            return set_item_id_list_.Count;
        }

        public EquipmentItemTableData GetSetEquipmentItemDataByIndex(Int32 index)
        {
            // Indexes at or past the count give null instead of throwing.
            if (index < set_item_id_list_.Count)
                return set_item_id_list_[index];
            return null;
        }

        public Int32 GetCountOfAbilityData()
        {
            return ability_data_list_.Count;
        }

        public Utility.Tuple<Int32, AbilityData> GetAbilityDataByIndex(Int32 index)
        {
            if (index < ability_data_list_.Count)
                return ability_data_list_[index];
            // An index at or past the count gives the tuple type's default value.
            return default(Utility.Tuple<Int32, AbilityData>);
        }

        public List<AbilityData> GetAbilityListBySetCount(Int32 count)
        {
            List<AbilityData> data_list = new List<AbilityData>();
            foreach (var kv in ability_data_list_)
            {
                // Collects every ability whose required count has been reached. For example,
                // thresholds 2, 3 and 5 with a count of 3 yield the first two abilities.
                if(kv.Item1 <= count)
                    data_list.Add(kv.Item2);
            }
            return data_list;
        }

        public void AddEquipmentItemData(EquipmentItemTableData equipment_item_data)
        {
            // An item whose equipment type reports 2 slots is added twice, and one that reports 0
            // slots adds nothing.
            for( int i=0;i<equipment_item_data.equipmentType.GetCountOfSlot(); i++ )
                set_item_id_list_.Add(equipment_item_data);
        }

        public void SetAbilityList(List<Utility.Tuple<Int32, AbilityData>> list)
        {
            // Replaces any earlier list rather than merging with it.
            ability_data_list_.Clear();
            ability_data_list_.AddRange(list);
            // Sorting ascending by required count means bonuses for smaller sets come first in
            // GetAbilityListBySetCount's result.
            ability_data_list_.Sort((Utility.Tuple<Int32, AbilityData> lhs, Utility.Tuple<Int32, AbilityData> rhs) =>
            {
                return lhs.Item1.CompareTo(rhs.Item1);
            });
        }
    }

    public class ItemSetAbilityTableDataManagerImpl : GameTable<ItemSetAbilityTableDataManager>,
        ItemSetAbilityTableDataManager
    {
        /// <summary>
        /// Both collections hold the same entries: the dictionary serves id lookups and the list
        /// keeps creation order for index access.
        /// </summary>
        private Dictionary<Int32, ItemSetAbilityTableDataImpl> data_dict_ = new Dictionary<Int32,ItemSetAbilityTableDataImpl>();
        private List<ItemSetAbilityTableDataImpl> data_list_ = new List<ItemSetAbilityTableDataImpl>();

        public ItemSetAbilityTableDataManagerImpl() : base()
        {
        }

        public override GameTableType[] types
        {
            get { return new GameTableType[] { GameTableType.ItemSetAbility }; }
        }

        public Int32 GetCountOfSetAbilityTableData()
        {
            return data_list_.Count;
        }

        public ItemSetAbilityTableData GetSetAbilityTableDataByIndex(Int32 index)
        {
            if (index < data_list_.Count)
                return data_list_[index];
            return null;
        }

        public ItemSetAbilityTableData GetSetAbilityTableDataByID(Int32 id)
        {
            ItemSetAbilityTableDataImpl table_data = null;
            if (data_dict_.TryGetValue(id, out table_data))
                return table_data;
            return null;
        }

        public void AddEquipmentItemDataToSetAbilityData(Int32 set_abilty_data_id, EquipmentItemTableData equipment_item_data)
        {
            ItemSetAbilityTableDataImpl table_data = null;
            // Creates the entry if its table row hasn't been parsed yet. ParseItem later reuses
            // that entry and fills in the name and abilities.
            if(!data_dict_.TryGetValue(set_abilty_data_id, out table_data))
            {
                table_data = new ItemSetAbilityTableDataImpl();
                table_data.id = set_abilty_data_id;
                data_dict_.Add(table_data.id, table_data);
                data_list_.Add(table_data);
            }
            table_data.AddEquipmentItemData(equipment_item_data);
        }

        public override void ParseItem(Int32 index, XmlReader reader)
        {
            String id = reader.GetAttribute("id");
            String name = reader.GetAttribute("name");

            List<Utility.Tuple<Int32, AbilityData>> ability_data_list = new List<Utility.Tuple<int, AbilityData>>();
            // The loop runs i = 1 to 4 and reads the attributes set2 through set5, storing each
            // one with a threshold of i + 1, that is 2 through 5.
            for (Int32 i = 1; i < 5; i++)
            {
                String ability_type = reader.GetAttribute(String.Format("set{0}_ability_type", i + 1));
                String ability_value = reader.GetAttribute(String.Format("set{0}_ability_value", i + 1));
                // Attributes whose type parses as Unknown are skipped, so a set can end up with
                // fewer than four bonuses.
                if (ability_type.ToAbilityType()!=Common.AbilityType.Unknown)
                {
                    ability_data_list.Add(new Utility.Tuple<int, AbilityData>(i + 1, new AbilityData(ability_type.ToAbilityType(), ability_value.ToDouble())));
                }
            }

            ItemSetAbilityTableDataImpl table_data = null;
            if(!data_dict_.TryGetValue(id.ToInt(), out table_data))
            {
                table_data = new ItemSetAbilityTableDataImpl();
                table_data.id = id.ToInt();
                data_dict_.Add(table_data.id, table_data);
                data_list_.Add(table_data);
            }
            // Reusing an existing entry keeps any equipment already linked to it and replaces only
            // the name and abilities.
            table_data.name = name;
            table_data.SetAbilityList(ability_data_list);
        }
    }
}
