using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_EDITOR
#endif

namespace Common
{
	public class ItemLevelTableDataManagerImpl : Common.GameTable<ItemLevelTableDataManager>, ItemLevelTableDataManager
	{
		public ItemLevelTableDataManagerImpl()
		{
		}

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[1] { GameTableType.ItemLevel };
			}
		}

		public bool IsMaxLevel(int id, int level)
		{
			ItemLevelTableDataGroupImpl find_data = null;

			return (group_dict_.TryGetValue(id, out find_data) && find_data.IsMaxLevel(level));
		}

		public bool IsMaxLevelByExp(int id, int absolute_exp)
		{
			ItemLevelTableDataGroupImpl find_data = null;

			return (group_dict_.TryGetValue(id, out find_data) && find_data.IsMaxLevelByExp(absolute_exp));
		}

		public ItemLevelTableData GetMaxLevelTableData(int id)
		{
			ItemLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.maxLevelTableData;
			}

			return null;
		}

		public int GetCountOfItemLevelTableDataGroup()
		{
			return group_dict_.Count;
		}

		public ItemLevelTableDataGroup GetItemLevelTableDataGroupByIndex(int index)
		{
			if (index < group_list_.Count)
			{
				return group_list_[index];
			}

			return null;
		}

		public ItemLevelTableDataGroup GetItemLevelTableDataGroupByID(int id)
		{
			ItemLevelTableDataGroupImpl ret = null;

			if (group_dict_.TryGetValue(id, out ret))
			{
				return ret;
			}

			return null;
		}

		public ItemLevelTableData GetItemLevelTableDataByIDAndLevel(int id, int level)
		{
			ItemLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.GetItemLevelTableDataByLevel(level);
			}

			return null;
		}

		public ItemLevelTableData GetItemLevelTableDataByIDAndExp(int id, int absolute_exp)
		{
			ItemLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.GetItemLevelTableDataByExp(absolute_exp);
			}

			return null;
		}

		public int GetAbsoluteMaxExpOfIDAndPrevLevel(int id, int level)
		{
			ItemLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.GetAbsoluteMaxExpOfPrevLevel(level);
			}

			return 0;
		}

		override public void ParseItem(int index, System.Xml.XmlReader reader)
		{
			string id_str = reader.GetAttribute("id");
			string level_str = reader.GetAttribute("level");
			string absolute_max_exp_str = reader.GetAttribute("absolute_max_exp");
			string material_gain_exp_str = reader.GetAttribute("material_gain_exp");
			string material_use_price_str = reader.GetAttribute("material_use_price");

			List<AbilityData> ability_data_list = new List<AbilityData>();

			for (int i = 0; i < ABILITY_COUNT; ++i)
			{
				string ability_type_str = reader.GetAttribute(string.Format("ability_type{0}", i+1));
				string ability_value_str = reader.GetAttribute(string.Format("ability_value{0}", i+1));

				if( ability_type_str.ToAbilityType() == AbilityType.Unknown )
				{
					continue;
				}

				ability_data_list.Add(new AbilityData(ability_type_str.ToAbilityType(), ability_value_str.ToDouble()));
			}

			ItemLevelTableDataImpl level_data = new ItemLevelTableDataImpl();
			level_data.id = id_str.ToInt();
			level_data.level = level_str.ToInt();
			level_data.absoluteMinExp = GetAbsoluteMaxExpOfIDAndPrevLevel(level_data.id, level_data.level);
			level_data.absoluteMaxExp = absolute_max_exp_str.ToInt();
			level_data.materialGainExp = material_gain_exp_str.ToInt();
			level_data.materialUsePriceType = CurrencyType.Coin;
			level_data.materialUsePrice = material_use_price_str.ToInt();
			level_data.SetAbilityList(ability_data_list);

			ItemLevelTableDataGroupImpl find_data = null;

			if (!group_dict_.TryGetValue(level_data.id, out find_data))
			{
				find_data = new ItemLevelTableDataGroupImpl();
				find_data.id = level_data.id;

				group_dict_.Add(find_data.id, find_data);
				group_list_.Add(find_data);
			}

			find_data.AddLevelData(level_data);
		}

		readonly int ABILITY_COUNT = 4;

		List<ItemLevelTableDataGroupImpl> group_list_ = new List<ItemLevelTableDataGroupImpl>();
		Dictionary<int, ItemLevelTableDataGroupImpl> group_dict_ = new Dictionary<int, ItemLevelTableDataGroupImpl>();
	}
}
