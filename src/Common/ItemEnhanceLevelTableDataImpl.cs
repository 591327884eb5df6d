/*
 * Plain data for one enhance step of an item, filled by the enhance-level manager from one table
 * row and grouped by id. The group sets isMaxLevel on its highest entry.
 */
using UnityEngine;

namespace Common
{
	public class ItemEnhanceLevelTableDataImpl : ItemEnhanceLevelTableData
	{
		public ItemEnhanceLevelTableDataImpl()
		{
		}	

		public int id
		{
			get { return id_; }
			set { id_ = value; }
		}

		public int enhanceLevel
		{
			get { return enhance_level_; }
			set { enhance_level_ = value; }
		}

		public int downLevel
		{
			get { return down_level_; }
			set { down_level_ = value; }
		}

		public bool isMaxLevel
		{
			get { return max_level_; }
			set { max_level_ = value; }
		}

		public int materialItemCount
		{
			get { return material_item_count_; }
			set { material_item_count_ = value; }
		}

		public int materialProtectItemCount
		{
			get { return material_protect_item_count_; }
			set { material_protect_item_count_ = value; }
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

		public float probability
		{
			get { return probability_; }
			set { probability_ = value; }
		}

		public double increaseAbility
		{
			get { return increase_ability_; }
			set { increase_ability_ = value; }
		}

		public bool isSuccessGacha
		{
			// Draws a new value in [0, 1] on each read and succeeds when it is at or below
			// probability. With probability 0.3, about 30% of reads return true. With 1.0 every
			// read succeeds, because float Range includes both ends.
			get { return (UnityEngine.Random.Range((float)0.0f, (float)1.0f) <= probability_); }
		}

		int id_ = 0;
		int enhance_level_ = 0;
		int down_level_ = 0;
		bool max_level_ = false;

		int material_item_count_ = 0;
		int material_protect_item_count_ = 0;
		CurrencyType price_type_ = CurrencyType.Unknown;
		int price_ = 0;
		float probability_ = 0.0f;

		double increase_ability_ = 0.0;
	}
}
