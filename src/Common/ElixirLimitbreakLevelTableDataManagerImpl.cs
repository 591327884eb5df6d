using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_EDITOR
#endif

namespace Common
{
	public class ElixirLimitbreakLevelTableDataManagerImpl : Common.GameTable<ElixirLimitbreakLevelTableDataManager>, ElixirLimitbreakLevelTableDataManager
	{
		public ElixirLimitbreakLevelTableDataManagerImpl()
		{
		}	

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[1] { GameTableType.ElixirLimitbreakLevel };
			}
		}

		public int maxLevel
		{
			get
			{
				return max_level_table_data_.limitbreakLevel;
			}
		}

		public ElixirLimitbreakLevelTableData maxLevelTableData
		{
			get
			{
				return max_level_table_data_;
			}
		}

		public bool IsMaxLevel(int level)
		{
			return level >= max_level_table_data_.limitbreakLevel;
		}

		public int GetCountOfLimitbreakLevelTableData()
		{
			return data_list_.Count;
		}

		public ElixirLimitbreakLevelTableData GetLimitbreakLevelTableDataByIndex(int index)
		{
			if (index < data_list_.Count)
			{
				return data_list_[index];
			}

			return null;
		}

		public ElixirLimitbreakLevelTableData GetLimitbreakLevelTableDataByLevel(int level)
		{
			ElixirLimitbreakLevelTableDataImpl ret = null;

			if (data_dict_.TryGetValue(level, out ret))
			{
				return ret;
			}
			else
			if (IsMaxLevel(level))
			{
				return max_level_table_data_;
			}

			return null;
		}

		public ElixirLimitbreakLevelTableData GetNextLimitbreakLevelTableDataByLevel(int level)
		{
			int index = data_list_.FindIndex(v => { return v.limitbreakLevel == level; });

			if ((index + 1) < data_list_.Count)
			{
				return data_list_[index + 1];
			}
			else
			if (IsMaxLevel(level))
			{
				return max_level_table_data_;
			}

			return null;
		}

		public ElixirLimitbreakLevelTableData GetPrevLimitbreakLevelTableDataByLevel(int level)
		{
			int index = data_list_.FindIndex(v => { return v.limitbreakLevel == level; });

			if (((index - 1) >= 0) &&
				((index - 1) < data_list_.Count))
			{
				return data_list_[index - 1];
			}

			return null;
		}

		public ElixirLimitbreakLevelTableData GetFirstLimitbreakLevelTableData()
		{
			return GetLimitbreakLevelTableDataByIndex(0);
		}

		override public void ParseItem(int index, System.Xml.XmlReader reader)
		{
			string limitbreak_level_str = reader.GetAttribute("limitbreak_level");
			string increase_max_level_str = reader.GetAttribute("increase_max_level");
			string price_str = reader.GetAttribute("level_up_price");

			List<AbilityData> ability_data_list = new List<AbilityData>();

			for (int i = 0; i < ABILITY_COUNT; ++i)
			{
				string ability_type_str = reader.GetAttribute(string.Format("ability_type{0}", i + 1));
				string ability_value_str = reader.GetAttribute(string.Format("ability_value{0}", i + 1));

				if( ability_type_str.ToAbilityType() == AbilityType.Unknown )
				{
					continue;
				}

				ability_data_list.Add(new AbilityData(ability_type_str.ToAbilityType(), ability_value_str.ToDouble()));
			}

			ElixirLimitbreakLevelTableDataImpl limitbreak_data = new ElixirLimitbreakLevelTableDataImpl();
			limitbreak_data.limitbreakLevel = limitbreak_level_str.ToInt();
			limitbreak_data.increaseMaxLevel = increase_max_level_str.ToInt();
			limitbreak_data.priceType = CurrencyType.Coin;
			limitbreak_data.price = price_str.ToInt();
			limitbreak_data.SetAbilityList(ability_data_list);

			data_list_.Add(limitbreak_data);
			data_dict_.Add(limitbreak_data.limitbreakLevel, limitbreak_data);

			if ((max_level_table_data_ == null) ||
				(maxLevel < limitbreak_data.limitbreakLevel))
			{
				if (max_level_table_data_ != null) max_level_table_data_.isMaxLevel = false;

				max_level_table_data_ = limitbreak_data;

				if (max_level_table_data_ != null) max_level_table_data_.isMaxLevel = true;
			}
		}

		ElixirLimitbreakLevelTableDataImpl		max_level_table_data_ = null;

		readonly int							ABILITY_COUNT = 6;

		List<ElixirLimitbreakLevelTableDataImpl> data_list_ = new List<ElixirLimitbreakLevelTableDataImpl>();
		Dictionary<int, ElixirLimitbreakLevelTableDataImpl> data_dict_ = new Dictionary<int, ElixirLimitbreakLevelTableDataImpl>();
	}
}
