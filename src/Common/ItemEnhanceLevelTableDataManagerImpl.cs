using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_EDITOR
#endif

namespace Common
{
	public class ItemEnhanceLevelTableDataManagerImpl : Common.GameTable<ItemEnhanceLevelTableDataManager>, ItemEnhanceLevelTableDataManager
	{
		public ItemEnhanceLevelTableDataManagerImpl()
		{
		}

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[1] { GameTableType.ItemEnhanceLevel };
			}
		}

		public bool IsMaxLevel(int id, int level)
		{
			ItemEnhanceLevelTableDataGroupImpl find_data = null;

			return (group_dict_.TryGetValue(id, out find_data) && find_data.IsMaxLevel(level));
		}

		public ItemEnhanceLevelTableData GetMaxLevelTableData(int id)
		{
			ItemEnhanceLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.maxLevelTableData;
			}

			return null;
		}

		public int GetCountOfItemEnhanceLevelTableDataGroup()
		{
			return group_list_.Count;
		}

		public ItemEnhanceLevelTableDataGroup GetItemEnhanceLevelTableDataGroupByIndex(int index)
		{
			if (index < group_list_.Count)
			{
				return group_list_[index];
			}

			return null;
		}

		public ItemEnhanceLevelTableDataGroup GetItemEnhanceLevelTableDataGroupByID(int id)
		{
			ItemEnhanceLevelTableDataGroupImpl ret = null;

			if (group_dict_.TryGetValue(id, out ret))
			{
				return ret;
			}

			return null;
		}

		public ItemEnhanceLevelTableData GetItemEnhanceLevelTableDataByIDAndLevel(int id, int enhance_level)
		{
			ItemEnhanceLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.GetItemEnhanceLevelTableDataByLevel(enhance_level);
			}

			return null;
		}

		public ItemEnhanceLevelTableData GetNextItemEnhanceLevelTableData(int id, int enhance_level)
		{
			ItemEnhanceLevelTableDataGroupImpl find_data = null;

			if (group_dict_.TryGetValue(id, out find_data))
			{
				return find_data.GetNextItemEnhanceLevelTableDataByLevel(enhance_level);
			}

			return null;
		}

		override public void ParseItem(int index, System.Xml.XmlReader reader)
		{
			string id_str = reader.GetAttribute("id");
			string enhance_level_str = reader.GetAttribute("enhance_level");
			string material_item_count_str = reader.GetAttribute("material_item_count");
			string material_protect_item_count_str = reader.GetAttribute("material_protect_item_count");
			string price_str = reader.GetAttribute("price");
			string prob_str = reader.GetAttribute("prob");
			string increase_ability_str = reader.GetAttribute("increase_ability");

			ItemEnhanceLevelTableDataImpl enhance_data = new ItemEnhanceLevelTableDataImpl();
			enhance_data.id = id_str.ToInt();
			enhance_data.enhanceLevel = enhance_level_str.ToInt();
			enhance_data.downLevel = 1;
			enhance_data.materialItemCount = material_item_count_str.ToInt();
			enhance_data.materialProtectItemCount = material_protect_item_count_str.ToInt();
			enhance_data.priceType = CurrencyType.Coin;
			enhance_data.price = price_str.ToInt();
			enhance_data.probability = prob_str.ToFloat();
			enhance_data.increaseAbility = increase_ability_str.ToDouble();

			ItemEnhanceLevelTableDataGroupImpl find_data = null;

			if (!group_dict_.TryGetValue(enhance_data.id, out find_data))
			{
				find_data = new ItemEnhanceLevelTableDataGroupImpl();
				find_data.id = enhance_data.id;

				group_dict_.Add(find_data.id, find_data);
				group_list_.Add(find_data);
			}

			find_data.AddEnhanceData(enhance_data);
		}

		readonly int ABILITY_COUNT = 4;

		List<ItemEnhanceLevelTableDataGroupImpl> group_list_ = new List<ItemEnhanceLevelTableDataGroupImpl>();
		Dictionary<int, ItemEnhanceLevelTableDataGroupImpl> group_dict_ = new Dictionary<int, ItemEnhanceLevelTableDataGroupImpl>();
	}
}
