/*
 * Collects the enhance-level entries that share one item id and tracks the entry with the highest
 * level. The entries are kept in a list in the order they were added and in a dictionary keyed by
 * enhance level. The manager makes one group per id and passes each parsed row to AddEnhanceData.
 * Lookups by level fall back to the top entry for levels at or past it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
	public class ItemEnhanceLevelTableDataGroupImpl : ItemEnhanceLevelTableDataGroup
	{
		public ItemEnhanceLevelTableDataGroupImpl()
		{
		}	

		public int id
		{
			get { return id_; }
			set { id_ = value; }
		}

		/// <summary>
		/// Reads the top entry, so at least one AddEnhanceData call must come first.
		/// </summary>
		public int maxLevel
		{
			get { return max_level_data_.enhanceLevel; }
		}

		public ItemEnhanceLevelTableData maxLevelTableData
		{
			get { return max_level_data_; }
		}

		public bool IsMaxLevel(int level)
		{
			return level >= max_level_data_.enhanceLevel;
		}

		public int GetCountOfItemEnhanceLevelTableData()
		{
			return data_list_.Count;
		}

		public ItemEnhanceLevelTableData GetItemEnhanceLevelTableDataByIndex(int index)
		{
			if (index < data_list_.Count)
			{
				return data_list_[index];
			}

			return null;
		}

		public ItemEnhanceLevelTableData GetItemEnhanceLevelTableDataByLevel(int level)
		{
			ItemEnhanceLevelTableDataImpl ret = null;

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

		/// <summary>
		/// Returns the entry after the given level in insertion order. A level not in the list
		/// gives index -1, so the first entry is returned. When no later entry exists, a level at
		/// or above the top gets the top entry.
		/// </summary>
		public ItemEnhanceLevelTableData GetNextItemEnhanceLevelTableDataByLevel(int level)
		{
			int index = data_list_.FindIndex(v => { return v.enhanceLevel == level; });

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

		/// <summary>
		/// A repeated enhance level is ignored and the first entry is kept. A higher level moves
		/// the isMaxLevel flag from the old top entry to the new one.
		/// </summary>
		public void AddEnhanceData(ItemEnhanceLevelTableDataImpl enhance_data)
		{
			ItemEnhanceLevelTableDataImpl find_data = null;

			if (!data_dict_.TryGetValue(enhance_data.enhanceLevel, out find_data))
			{
				find_data = enhance_data;

				data_dict_.Add(find_data.enhanceLevel, find_data);
				data_list_.Add(find_data);

				if ((max_level_data_ == null) ||
					(maxLevel < find_data.enhanceLevel))
				{
					if (max_level_data_ != null) max_level_data_.isMaxLevel = false;

					max_level_data_ = find_data;

					if (max_level_data_ != null) max_level_data_.isMaxLevel = true;
				}
			}
		}

		int									id_ = 0;
		ItemEnhanceLevelTableDataImpl		max_level_data_ = null;

		List<ItemEnhanceLevelTableDataImpl> data_list_ = new List<ItemEnhanceLevelTableDataImpl>();
		Dictionary<int, ItemEnhanceLevelTableDataImpl> data_dict_ = new Dictionary<int, ItemEnhanceLevelTableDataImpl>();
	}
}
