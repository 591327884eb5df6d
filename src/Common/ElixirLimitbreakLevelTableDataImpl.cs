/*
 * Holds one elixir limit-break step: its step number, an increaseMaxLevel amount, a price and
 * ability bonuses, plus a flag marking the highest step. Ability data is kept twice, as given in a
 * list and summed per type in a dictionary. SetAbilityList rebuilds both together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utility;

namespace Common
{ 
#region Level
	public class ElixirLimitbreakLevelTableDataImpl : ElixirLimitbreakLevelTableData
	{
		private int limitbreak_level_ = 0;
		private bool max_level_ = false;
		private int increase_max_level_ = 0;

		private CurrencyType price_type_ = CurrencyType.Unknown;
		private int price_ = 0;
		
		private List<AbilityData> ability_data_list_ = new List<AbilityData>();
		private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();
		
		public ElixirLimitbreakLevelTableDataImpl()
		{
		}
	#region ElixirLimitbreakLevelTableData
		public int limitbreakLevel
		{
			get
			{
				return this.limitbreak_level_;
			}
			set
			{
				this.limitbreak_level_ = value;
			}
		}

		public bool isMaxLevel
		{
			get
			{
				return this.max_level_;
			}
			set
			{
				this.max_level_ = value;
			}
		}

		public int increaseMaxLevel
		{
			get
			{
				return this.increase_max_level_;
			}
			set
			{
				this.increase_max_level_ = value;
			}
		}

		public CurrencyType priceType
		{
			get
			{
				return this.price_type_;
			}
			set
			{
				this.price_type_ = value;
			}
		}

		public int price
		{
			get
			{
				return this.price_;
			}
			set
			{
				this.price_ = value;
			}
		}
		
		public int GetCountOfAbilityData()
		{
			return this.ability_data_list_.Count;
		}
		
		/// <summary>
		/// Only the upper bound is checked; past the end it returns AbilityData.Empty.
		/// </summary>
		public AbilityData GetAbilityDataByIndex(int index)
		{
			if(index < this.ability_data_list_.Count)
			{
				return this.ability_data_list_[index];
			}
			
			return AbilityData.Empty;
		}
		
		/// <summary>
		/// Reads the summed value for a type; a type absent from the last SetAbilityList call gives
		/// AbilityData.Empty.
		/// </summary>
		public AbilityData GetAbilityDataByAbilityType(AbilityType type)
		{
			AbilityData ret = AbilityData.Empty; 
			if(this.ability_data_dict_.TryGetValue(type, out ret))
			{
				return ret;
			}
			return AbilityData.Empty;
		}

		/// <summary>
		/// Clears and refills both collections. Repeated types add up in the dictionary: (Defense,
		/// 4) and (Defense, 6) give one entry of 10, while the list still holds both.
		/// </summary>
		public void SetAbilityList(List<AbilityData> data_list)
		{
			this.ability_data_list_.Clear();
			this.ability_data_dict_.Clear();

			foreach(AbilityData item in data_list)
			{
				AbilityData data = AbilityData.Empty;
				if(!this.ability_data_dict_.TryGetValue(item.abilityType, out data))
				{
					data = new AbilityData();
					data.abilityType = item.abilityType;
				}
				
				data.value += item.value;
				this.ability_data_dict_[data.abilityType] = data;
			}
			this.ability_data_list_.AddRange(data_list);
		}
	#endregion
	}
#endregion
}
