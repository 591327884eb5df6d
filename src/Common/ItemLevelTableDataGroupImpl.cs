/*
 * Collects the level entries of one item id and tracks the highest-level entry. The entries are
 * kept in a dictionary keyed by level and in a list in the order they were added. Lookups by level
 * or by absolute experience fall back to the top entry once the input reaches or passes it. Before
 * adding each row, the manager reads GetAbsoluteMaxExpOfPrevLevel, so rows must arrive in level
 * order for the experience ranges to chain.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
	public class ItemLevelTableDataGroupImpl : ItemLevelTableDataGroup
	{
		public ItemLevelTableDataGroupImpl()
		{
		}	

		public int id
		{
			get { return id_; }
			set { id_ = value; }
		}

		public int maxLevel
		{
			get { return max_level_table_data_.level; }
		}

		public ItemLevelTableData maxLevelTableData
		{
			get { return max_level_table_data_; }
		}

		public bool IsMaxLevel(int level)
		{
			return level >= max_level_table_data_.level;
		}

		public bool IsMaxLevelByExp(int absolute_exp)
		{
			return absolute_exp >= max_level_table_data_.absoluteMaxExp;
		}

		public int GetCountOfItemLevelTableData()
		{
			return data_list_.Count;
		}

		public ItemLevelTableData GetItemLevelTableDataByIndex(int index)
		{
			if (index < data_list_.Count)
			{
				return data_list_[index];
			}

			return null;
		}

		public ItemLevelTableData GetItemLevelTableDataByLevel(int level)
		{
			ItemLevelTableDataImpl ret = null;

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

		public ItemLevelTableData GetItemLevelTableDataByExp(int absolute_exp)
		{
			// Scans the list for the first half-open range that holds the value. For example, with
			// ranges [0,100) and [100,250), 100 falls in the second. Experience at or past the top
			// cap returns the top entry, and anything else unmatched returns null.
			ItemLevelTableDataImpl find_data = data_list_.Find(v => { return v.ContainExp(absolute_exp); });

			if (find_data != null)
			{
				return find_data;
			}
			else
			if (IsMaxLevelByExp(absolute_exp))
			{
				return max_level_table_data_;
			}

			return null;
		}

		public int GetAbsoluteMaxExpOfPrevLevel(int level)
		{
			ItemLevelTableDataImpl find_data = null;

			// Returns 0 when there is no entry for level - 1, which makes 0 the lower bound of the
			// first level.
			if (data_dict_.TryGetValue(level - 1, out find_data))
			{
				return find_data.absoluteMaxExp;
			}

			return 0;
		}
		public void AddLevelData(ItemLevelTableDataImpl level_data)
		{
			ItemLevelTableDataImpl find_data = null;

			if (!data_dict_.TryGetValue(level_data.level, out find_data))
			{
				find_data = level_data;

				data_dict_.Add(find_data.level, find_data);
				data_list_.Add(find_data);

				if ((max_level_table_data_ == null) ||
					(maxLevel < find_data.level))
				{
					if( max_level_table_data_ != null ) max_level_table_data_.isMaxLevel = false;

					max_level_table_data_ = find_data;

					if( max_level_table_data_ != null ) max_level_table_data_.isMaxLevel = true;
				}
			}
		}	

		int						id_ = 0;
		ItemLevelTableDataImpl	max_level_table_data_ = null;

		List<ItemLevelTableDataImpl> data_list_ = new List<ItemLevelTableDataImpl>();
		Dictionary<int, ItemLevelTableDataImpl> data_dict_ = new Dictionary<int, ItemLevelTableDataImpl>();
	}
}
