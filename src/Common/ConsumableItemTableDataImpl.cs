/*
 * Holds one table row for a consumable item, adding its consumable type, coolTime and rate to the
 * item fields shared through ItemTableDataImpl. Every consumable is filed under the Other
 * inventory tab, whatever its consumable type, so none of these fields affect inventory placement.
 */
using UnityEngine;
using Utility;

namespace Common
{
	//----------------------------------------------------------------------------------------
	//!  消耗アイテムテーブルデータインターフェース実装クラス
	//*-------------------------------------------------------------------------------------
	public class ConsumableItemTableDataImpl : ItemTableDataImpl, ConsumableItemTableData
	{
		public ConsumableItemTableDataImpl() { }

		public override ItemInventoryType itemInventoryType {
			get {
				return ItemInventoryType.Other;
			}
		}

		public ConsumableItemType consumableType {
			get {
				return consumable_item_type_;
			}
			set {
				consumable_item_type_ = value;
			}
		}

		public int coolTime {
			get {
				return cool_time_;
			}
			set {
				cool_time_ = value;
			}
		}

		public float rate {
			get {
				return rate_;
			}
			set {
				rate_ = value;
			}
		}

		// データメンバ
		private ConsumableItemType consumable_item_type_ = ConsumableItemType.Unknown;
		private int cool_time_ = 0;
		private float rate_ = 0;
	}
}
