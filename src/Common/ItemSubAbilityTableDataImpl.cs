/*
 * Holds one sub-ability table entry: a pool of abilities, how many of them an item receives, and
 * the currency and price for resetting them. SetAbilityList loads the pool into two collections: a
 * list that keeps every entry in order, and a dictionary keyed by ability type for direct lookup.
 * GetAbilityDataByRandom draws from the pool. It keeps the abilities a caller asks to fix and
 * fills the remaining places at random, up to subAbilityCount.
 */
using System;
using System.Collections.Generic;
using Utility;
using UnityEngine;

namespace Common
{
    public class ItemSubAbilityTableDataImpl : ItemSubAbilityTableData
    {
        private Int32 id_ = 0;
        private String name_ = String.Empty;
        /// <summary>
        /// Every entry passed to SetAbilityList, repeats included, in the order given.
        /// GetAbilityDataByRandom draws from this list.
        /// </summary>
        private List<AbilityData> ability_data_list_ = new List<AbilityData>();
        private Int32 sub_ability_count_ = 0;
        private CurrencyType reset_price_type_ = Common.CurrencyType.Unknown;
        private Int32 reset_price_ = 0;

        /// <summary>
        /// One entry per ability type, used by GetAbilityDataByAbilityType.
        /// </summary>
        private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();

        public ItemSubAbilityTableDataImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public String name
        {
            get { return name_; }
            set { name_ = value != null ? value : String.Empty; }
        }
        
        public Int32 subAbilityCount
        {
            get { return sub_ability_count_; }
            set { sub_ability_count_ = value; }
        }

        public CurrencyType resetPriceType
        {
            get { return reset_price_type_; }
            set { reset_price_type_ = value; }
        }

        public Int32 resetPrice
        {
            get { return reset_price_; }
            set { reset_price_ = value; }
        }

        public Int32 GetCountOfAbilityData()
        {
            return ability_data_list_.Count;
        }

        public AbilityData GetAbilityDataByIndex(Int32 index)
        {
            if (index < ability_data_list_.Count)
                return ability_data_list_[index];
            // Out-of-range indexes return AbilityData.Empty rather than throwing.
            return AbilityData.Empty;
        }

        public AbilityData GetAbilityDataByAbilityType(AbilityType type)
        {
            AbilityData ability_data = AbilityData.Empty;
            if (ability_data_dict_.TryGetValue(type, out ability_data))
                return ability_data;
            // Unknown types also give AbilityData.Empty, so callers compare against that value.
            return AbilityData.Empty;
        }

        /// <summary>
        /// Abilities named in fix_list are always kept, and a null fix_list fixes none. The
        /// remaining pool fills up to subAbilityCount. For example, a count of 3 with one fixed
        /// ability and five others gives the fixed one plus 2 random. If the fixed ones alone reach
        /// the count, nothing random is added, but none are dropped. Fixed abilities come first in
        /// the result, in fix_list's order.
        /// </summary>
        public List<AbilityData> GetAbilityDataByRandom(List<AbilityType> fix_list)
        {
            List<AbilityData> fix_ability = new List<AbilityData>();
            List<AbilityData> table_ability = new List<AbilityData>();
            foreach (AbilityData e in ability_data_list_ )
            {
                if (null != fix_list && fix_list.Contains(e.abilityType))
                {
                    fix_ability.Add(e);
                }
                else
                {
                    table_ability.Add(e);
                }
            }
            // With a null fix_list every ability goes into table_ability, so this sort runs on an
            // empty list and never calls the comparer.
            fix_ability.Sort((a, b) => fix_list.IndexOf(a.abilityType).CompareTo(fix_list.IndexOf(b.abilityType)));

            // Example where the pool runs short: a count of 5, 1 fixed ability and a pool of 2
            // gives Clamp(4, 0, 2) = 2, so the result has only 3 entries.
            Int32 table_ability_count = Mathf.Clamp(sub_ability_count_ - fix_ability.Count, 0, table_ability.Count);
            table_ability.Shuffle();
            // Keeps the first table_ability_count entries after the shuffle and drops the rest.
            table_ability.RemoveRange(table_ability_count, table_ability.Count - table_ability_count);
            fix_ability.AddRange(table_ability);
            return fix_ability;
        }

        public void SetAbilityList(List<AbilityData> data_list)
        {
            // Both collections are cleared first, so a reload replaces the pool entirely.
            ability_data_list_.Clear();
            ability_data_dict_.Clear();
            foreach(var kv in data_list)
            {
                AbilityData data = AbilityData.Empty;
                if(!ability_data_dict_.TryGetValue(kv.abilityType, out data))
                { 
                    data = new AbilityData();
                    data.abilityType = kv.abilityType;
                    data.value = kv.value;
                    ability_data_dict_.Add(data.abilityType, data);
                }
                data.value += kv.value;
            }
            ability_data_list_.AddRange(data_list);
        }
    }
}
