using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_EDITOR
#endif

namespace Common
{
	public class ItemInventoryLevelTableDataManagerImpl : Common.GameTable<ItemInventoryLevelTableDataManager>, ItemInventoryLevelTableDataManager
	{
		public ItemInventoryLevelTableDataManagerImpl()
		{
		}	

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[1] { GameTableType.ItemInventoryLevel };
			}
		}

		public int maxLevel
		{
			get
			{
				return max_level_data_.level;
			}
		}

		public ItemInventoryLevelTableData maxLevelTableData
		{
			get
			{
				return max_level_data_;
			}
		}

		public bool IsMaxLevel(int level)
		{
			return (max_level_data_.level <= level);
		}

		public int GetCountOfItemInventoryLevelTableData()
		{
			return data_list_.Count;
		}

		public ItemInventoryLevelTableData GetItemInventoryLevelTableDataByIndex(int index)
		{
			if (index < data_list_.Count)
			{
				return data_list_[index];
			}

			return null;
		}

		public ItemInventoryLevelTableData GetItemInventoryLevelTableDataByLevel(int level)
		{
			ItemInventoryLevelTableDataImpl ret = null;

			if (data_dict_.TryGetValue(level, out ret))
			{
				return ret;
			}
			else
			if (IsMaxLevel(level))
			{
				return max_level_data_;
			}

			return null;
		}

		public ItemInventoryLevelTableData GetNextItemInventoryLevelTableDataByLevel(int level)
		{
			int index = data_list_.FindIndex(v => { return v.level == level; });

			if ((index + 1) < data_list_.Count)
			{
				return data_list_[index + 1];
			}
			else
			if (IsMaxLevel(level))
			{
				return max_level_data_;
			}

			return null;
		}

		override public void ParseItem(int index, System.Xml.XmlReader reader)
		{
			string level_str = reader.GetAttribute("level");
			string max_slot_count_str = reader.GetAttribute("max_slot_count");
			string price = reader.GetAttribute("price");

			ItemInventoryLevelTableDataImpl data = new ItemInventoryLevelTableDataImpl();
			data.level = level_str.ToInt();
			data.maxSlotCount = max_slot_count_str.ToInt();
			data.priceType = CurrencyType.RedCash;
			data.price = price.ToInt();

			data_dict_.Add(data.level, data);
			data_list_.Add(data);

			if ((max_level_data_ == null) ||
				(max_level_data_.level < data.level))
			{
				if( max_level_data_ != null ) max_level_data_.isMaxLevel = false;

				max_level_data_ = data;

				if( max_level_data_ != null ) max_level_data_.isMaxLevel = true;
			}
		}

		ItemInventoryLevelTableDataImpl max_level_data_ = null;

		List<ItemInventoryLevelTableDataImpl> data_list_ = new List<ItemInventoryLevelTableDataImpl>();
		Dictionary<int, ItemInventoryLevelTableDataImpl> data_dict_ = new Dictionary<int, ItemInventoryLevelTableDataImpl>();
	}
}
