/*
 * Holds one level row of an item: its absolute experience range, material values and ability
 * bonuses. Abilities are kept both as the given list, for indexed reads, and as a per-type
 * dictionary of summed values, for reads by type. SetAbilityList rebuilds both together. Reads
 * with an out-of-range index or an absent type return AbilityData.Empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
	public class ItemLevelTableDataImpl : ItemLevelTableData
	{
		public ItemLevelTableDataImpl()
		{
		}	

		public int id
		{
			get { return id_; }
			set { id_ = value; }
		}

		public int level
		{
			get { return level_; }
			set { level_ = value; }
		}

		public bool isMaxLevel
		{
			get { return max_level_; }
			set { max_level_ = value; }
		}

		public int absoluteMinExp
		{
			get { return absolute_min_exp_; }
			set { absolute_min_exp_ = value; }
		}

		public int absoluteMaxExp
		{
			get { return absolute_max_exp_; }
			set { absolute_max_exp_ = value; }
		}

		public int relativeMinExp
		{
			get { return 0; }
		}

		public int relativeMaxExp
		{
			// Width of this level's range. With min 100 and max 250 it is 150, and relativeExp
			// gives the same value because relativeMinExp is always 0.
			get { return (absoluteMaxExp - absoluteMinExp); }
		}

		public int relativeExp
		{
			get { return relativeMaxExp - relativeMinExp; }
		}

		public int materialGainExp
		{
			get { return material_gain_exp_; }
			set { material_gain_exp_ = value; }
		}

		public CurrencyType materialUsePriceType
		{
			get { return material_use_price_type_; }
			set { material_use_price_type_ = value; }
		}

		public int materialUsePrice
		{
			get { return material_use_price_; }
			set { material_use_price_ = value; }
		}

		public bool ContainExp(int absolute_exp)
		{
			// The range is half-open: with range 100 to 250, 100 and 249 match but 250 belongs to
			// the next level.
			return (absolute_min_exp_ <= absolute_exp) && (absolute_exp < absolute_max_exp_);
		}

		public int GetCountOfAbilityData()
		{
			return ability_data_list_.Count;
		}

		public AbilityData GetAbilityDataByIndex(int index)
		{
			if (index < ability_data_list_.Count)
			{
				return ability_data_list_[index];
			}

			return AbilityData.Empty;
		}

		public AbilityData GetAbilityDataByAbilityType(AbilityType type)
		{
			AbilityData ret = AbilityData.Empty;

			if (ability_data_dict_.TryGetValue(type, out ret))
			{
				return ret;
			}

			return AbilityData.Empty;
		}

		public void SetAbilityList(List<AbilityData> data_list)
		{
			ability_data_list_.Clear();
			ability_data_dict_.Clear();

			// Entries that share a type are summed into one dictionary value, starting from 0. For
			// two entries of one type with values 3 and 5, the dictionary holds 8 while the list
			// keeps both entries.
			foreach( AbilityData ability_data in data_list )
			{
				AbilityData find_data = AbilityData.Empty;

				if( !ability_data_dict_.TryGetValue(ability_data.abilityType, out find_data) )
				{
					find_data = new AbilityData();
					find_data.abilityType = ability_data.abilityType;
					find_data.value = 0;

					ability_data_dict_.Add(find_data.abilityType, find_data);
				}

				find_data.value += ability_data.value;
				// Writes the running total back so the dictionary holds the updated sum.
				ability_data_dict_[find_data.abilityType] = find_data;
			}

			ability_data_list_.AddRange(data_list);
		}

		int		id_ = 0;
		int		level_ = 0;
		bool	max_level_ = false;

		int		absolute_min_exp_ = 0;
		int		absolute_max_exp_ = 0;
		int		material_gain_exp_ = 0;
		CurrencyType	material_use_price_type_ = CurrencyType.Unknown;
		int		material_use_price_ = 0;

		List<AbilityData> ability_data_list_ = new List<AbilityData>();
		Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();
	}
}
