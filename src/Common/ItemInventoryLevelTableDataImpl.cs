/*
 * Plain data for one inventory level row: its level, slot cap and upgrade price. The inventory
 * manager fills it and flags the highest level.
 */
using UnityEngine;

namespace Common
{
	public class ItemInventoryLevelTableDataImpl : ItemInventoryLevelTableData
	{
		public ItemInventoryLevelTableDataImpl()
		{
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

		public int maxSlotCount
		{
			get { return max_slot_count_; }
			set { max_slot_count_ = value; }
		}

		public CurrencyType priceType
		{
			get { return price_type_; }
			set { price_type_ = value; }
		}

		public int price
		{
			get { return price_; }
			set { price_ = value; }
		}

		int level_ = 0;
		bool max_level_ = false;

		int max_slot_count_ = 0;
		/// <summary>
		/// Defaults to RedCash, the same type the manager assigns when parsing.
		/// </summary>
		CurrencyType price_type_ = CurrencyType.RedCash;
		int price_ = 0;
	}
}
