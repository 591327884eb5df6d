/*
 * Holds one table row for a gem: its stat type, rarity, grade, level cap, status table IDs, and
 * its extraction and elevation costs, on top of the item fields shared through ItemTableDataImpl.
 * The gem type decides the inventory tab, and elevation counts as possible only when a target item
 * ID is set. The two price pairs keep the currency type apart from the amount, so each cost is
 * read as a type plus an amount.
 */
using UnityEngine;
using Utility;

namespace Common
{
	//----------------------------------------------------------------------------------------
	//!  ジェムアイテムテーブルデータインターフェース実装クラス
	//*-------------------------------------------------------------------------------------
	public class GemItemTableDataImpl : ItemTableDataImpl, GemItemTableData
	{
		public GemItemTableDataImpl() { }

		public override ItemInventoryType itemInventoryType {
			get {
				// Every stat type listed here maps to the Gem tab, and anything else, including
				// Unknown, yields Unknown; a newly added GemItemType has to be listed here to be
				// filed as a gem.
				switch(gem_type_) {
				case GemItemType.MaxHp:
				case GemItemType.Attack:
				case GemItemType.Defence:
				case GemItemType.CriticalChance:
				case GemItemType.CriticalDefence:
				case GemItemType.Penetrate:
				case GemItemType.Accuracy:
				case GemItemType.Elasticity:
				case GemItemType.Evade:
				case GemItemType.PenetrateDefence:
				case GemItemType.AccuracyDefence: return ItemInventoryType.Gem;
				}

				return ItemInventoryType.Unknown;
			}
		}

		//! ジェム種別
		public GemItemType gemItemType {
			get {
				return gem_type_;
			}
			set {
				gem_type_ = value;
			}
		}

		//! レアリティー
		public int rarity {
			get {
				return rarity_;
			}
			set {
				rarity_ = value;
			}
		}

		//! グレード
		public int grade {
			get {
				return grade_;
			}
			set {
				grade_ = value;
			}
		}

		//! レベルのステータステーブルデータID
		public int levelDataID {
			get {
				return level_data_id_;
			}
			set {
				level_data_id_ = value;
			}
		}

		//! サブ能力のステータステーブルデータID
		public int subAbilityDataID {
			get {
				return sub_ability_data_id_;
			}
			set {
				sub_ability_data_id_ = value;
			}
		}

		//! 最大レベル
		public int maxLevel {
			get {
				return max_level_;
			}
			set {
				max_level_ = value;
			}
		}

		//! 抽出時の消費価格タイプ
		public CurrencyType extractionPriceType {
			get {
				return extraction_price_type_;
			}
			set {
				extraction_price_type_ = value;
			}
		}

		//! 抽出時の消費価格
		public int extractionPrice {
			get {
				return extraction_price_;
			}
			set {
				extraction_price_ = value;
			}
		}

		//! 昇格可能か
		public bool isElevationable {
			get {
				// The default elevation item ID of 0 means no elevation target; any nonzero value
				// reads as elevatable, whether or not a row with that ID exists.
				return 0 != elevation_item_id_;
			}
		}

		//! 昇格先アイテムID
		public int elevationItemID
		{
			get {
				return elevation_item_id_;
			}
			set {
				elevation_item_id_ = value;
			}
		}

		//! 昇格時の消費価格タイプ
		public CurrencyType elevationPriceType {
			get {
				return elevation_price_type_;
			}
			set {
				elevation_price_type_ = value;
			}
		}

		//! 昇格時の消費価格
		public int elevationPrice {
			get {
				return elevation_price_;
			}
			set {
				elevation_price_ = value;
			}
		}

		// データメンバ
		private GemItemType gem_type_ = GemItemType.Unknown;
		private int rarity_ = 0;
		private int grade_ = 0;
		private int level_data_id_ = 0;
		private int sub_ability_data_id_ = 0;
		private int max_level_ = 0;
		private CurrencyType extraction_price_type_ = CurrencyType.Unknown; // 例 ゴールド
		private int extraction_price_ = 0;
		private int elevation_item_id_ = 0;
		private CurrencyType elevation_price_type_ = CurrencyType.Unknown; // 例 ゴールド
		private int elevation_price_ = 0;
	}
}
