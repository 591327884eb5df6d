/*
 * Tracks which equipment items fill the positions of one item set and turns the number of filled
 * positions into set bonus abilities. AddItem and RemoveItem change the positional list and mark
 * it dirty. The ability getters rebuild the ability list and a per-type sum from the set table
 * row, but only when the list is dirty. GetBattlePower adds up the per-type sums across every
 * AbilityType.
 */
using System;
using System.Collections.Generic;
using Utility;

namespace Common
{
    public class EquipmentItemSetGroupImpl : EquipmentItemSetGroup
    {
        /// <summary>
        /// Holds one entry per set table entry, matched by position. Empty positions are null, so
        /// indexes stay aligned with the table.
        /// </summary>
        private List<EquipmentItemInfo> set_item_list_ = new List<EquipmentItemInfo>();
        private List<AbilityData> ability_data_list_ = new List<AbilityData>();
        private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();
        private int id_;
        public int id { get { return id_; } set { id_ = value; } }
    
        private ItemSetAbilityTableData set_ability_data_;
        public ItemSetAbilityTableData setAbilityData
        {
            get 
            {
                // Loaded from the set table by id_ on first access and cached after that.
                if (set_ability_data_ == null)
                    set_ability_data_ = GameTable<ItemSetAbilityTableDataManager>.instance.GetSetAbilityTableDataByID(id_);

                return set_ability_data_;
            }
        }

        /// <summary>
        /// Set by AddItem and RemoveItem and cleared by RefreshAbilityList, so abilities are
        /// recomputed only on the next read after a change.
        /// </summary>
        private bool refreshable_;

        /// <summary>
        /// Walks the table entries, padding the list with null as it goes, and places the item in
        /// the first empty position whose equipment type matches. Example: with entries [Weapon,
        /// Armor, Armor] and an empty list, adding an Armor pads positions 0 and 1, skips 0 as a
        /// Weapon position and fills 1; a second Armor fills 2. When no matching position is free,
        /// the item is not stored, but the list is still marked dirty.
        /// </summary>
        public void AddItem(EquipmentItemInfo item)
        {
            for (int i = 0; i < setAbilityData.GetCountOfSetEquipmentItemData(); i++)
            {
                var equipment_item_data = setAbilityData.GetSetEquipmentItemDataByIndex(i);
                if (i >= set_item_list_.Count)
                    set_item_list_.Add(null);

                if (equipment_item_data.equipmentType != item.equipmentItemType)
                    continue;

                if (set_item_list_[i] == null)
                {
                    set_item_list_[i] = item;                    
                    break;
                }
            }

            refreshable_ = true;
        }

        public void RemoveItem(EquipmentItemInfo item)
        {
            // Finds the position by uniqueID and nulls it, so other items keep their positions. An
            // unknown item changes nothing except the dirty flag.
            int index = set_item_list_.FindIndex(v => v != null && item.uniqueID == v.uniqueID);

            if(0 <= index)
                set_item_list_[index] = null;

            refreshable_ = true;
        }

        public int GetCountOfEquipmentItem()
        {
            int count = 0;
            for (int i = 0; i < set_item_list_.Count; i++)
            {
                if(set_item_list_[i] != null)
                    count++;
            }
            return count;
        }

        public EquipmentItemInfo GetEquipmentItemByIndex(int index)
        {
            if (index < set_item_list_.Count)
                return set_item_list_[index];

            return null;
        }

        public int GetCountOfAbilityData()
        {
            if (refreshable_)
                RefreshAbilityList();

            return ability_data_list_.Count;
        }

        public AbilityData GetAbilityDataByIndex(int index)
        {
            if (refreshable_)
                RefreshAbilityList();

            if (index < ability_data_list_.Count)
                return ability_data_list_[index];

            return AbilityData.Empty;
        }

        public AbilityData GetAbilityDataByAbilityType(AbilityType ability_type)
        {
            if (refreshable_)
                RefreshAbilityList();

            AbilityData ret = AbilityData.Empty;
            if (ability_data_dict_.TryGetValue(ability_type, out ret) == true)
                return ret;

            return AbilityData.Empty;
        }

        /// <summary>
        /// Queries every type from 0 up to AbilityType.Count, and types with no bonus come back as
        /// AbilityData.Empty.
        /// </summary>
        public double GetBattlePower()
        {
            double ret = 0;
            for (int i = 0; i < (int)AbilityType.Count; i++)
            {
                var ability_type = (AbilityType)i;
                var data = GetAbilityDataByAbilityType(ability_type);
                ret += data.GetBattlePower();
            }
            return ret;
        }

        /// <summary>
        /// Only the count of filled positions matters here, not which positions are filled. The
        /// table's list for that count is kept as it is, and the dictionary sums values per type,
        /// writing each sum back. Example: [Attack 10, Attack 5, Defense 3] gives three list
        /// entries, and the dictionary holds Attack 15 and Defense 3.
        /// </summary>
        private void RefreshAbilityList()
        {
            ability_data_list_.Clear();
            ability_data_dict_.Clear();


            int count = 0;
            foreach(var item in set_item_list_)
            {
                if (item != null)
                    count++;
            }

            ability_data_list_.AddRange(setAbilityData.GetAbilityListBySetCount(count));
            foreach(var ability_data in ability_data_list_)
            {
                AbilityData data = AbilityData.Empty;

                if (ability_data_dict_.TryGetValue(ability_data.abilityType, out data) == false)
                {
                    data = new AbilityData();
                    data.abilityType = ability_data.abilityType;
                    data.value = ability_data.value;                
                    ability_data_dict_.Add(data.abilityType, data);
                }
                else
                {
                    data.value += ability_data.value;
                    ability_data_dict_[ability_data.abilityType] = data;
                }
            }

            refreshable_ = false;
        }
    }
}
