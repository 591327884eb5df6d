/*
 * Holds one table row for a material item that is consumed in combining, on top of the item fields
 * shared through ItemTableDataImpl. The combinable type decides which inventory tab the item is
 * filed under. SetEnhanceLevelProb must run before GetEnhanceLevelByRandomChoice, because it fills
 * the weighted list and caches the weight total that the roll draws from. The two success checks
 * compare one uniform roll with a stored base probability plus a bonus the caller passes in.
 */
using System.Collections.Generic;

using UnityEngine;
using Utility;

namespace Common
{
	//----------------------------------------------------------------------------------------
	//!  強化素材アイテムテーブルデータインターフェース実装クラス
	//*-------------------------------------------------------------------------------------
	public class CombinableItemTableDataImpl : ItemTableDataImpl, CombinableItemTableData
	{
		public CombinableItemTableDataImpl() { }

		/// <summary>
		/// Only the three LevelUp materials map to an equipment tab; every other listed material
		/// goes to Other, and Unknown or any unlisted value yields Unknown.
		/// </summary>
		public override ItemInventoryType itemInventoryType {
			get {
				switch(combinable_type_) {
				case CombinableItemType.Weapon_LevelUp:	return ItemInventoryType.Weapon;
				case CombinableItemType.Armor_LevelUp: return ItemInventoryType.Armor;
				case CombinableItemType.Accessory_LevelUp: return ItemInventoryType.Accessory;

				case CombinableItemType.Weapon_Elevation:
				case CombinableItemType.Armor_Elevation:
				case CombinableItemType.Accessory_Elevation:
				case CombinableItemType.Weapon_Enhance:
				case CombinableItemType.Armor_Enhance:
				case CombinableItemType.Accessory_Enhance:
				case CombinableItemType.Enhance_Protect:
				case CombinableItemType.Property:
				case CombinableItemType.Limitbreak:
				case CombinableItemType.Rune: {
					return ItemInventoryType.Other;
				}

				default: return ItemInventoryType.Unknown;
				}
			}
		}

		public CombinableItemType combinableType {
			get {
				return combinable_type_;
			}
			set {
				combinable_type_ = value;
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

		//! 素材として使用した時の付与経験値
		public int materialGainExp {
			get {
				return material_gain_exp_;
			}

			set {
				material_gain_exp_ = value;
			}
		}

		//! 素材として使用した時の消費価格タイプ
		public CurrencyType materialUsePriceType {
			get {
				return material_use_price_type_;
			}

			set {
				material_use_price_type_ = value;
			}
		}

		//! 素材として使用した時の消費価格
		public int materialUsePrice {
			get {
				return material_use_price_;
			}

			set {
				material_use_price_ = value;
			}
		}

		//! 増成素材として消費した時の確率
		public float propertyMaterialProb {
			get {
				return property_material_prob_;
			}

			set {
				property_material_prob_ = value;
			}
		}

		//! 増成素材の失敗時付与確率
		public float propertyMaterialFailureBonusProb {
			get {
				return property_material_failure_bonus_prob_;
			}

			set {
				property_material_failure_bonus_prob_ = value;
			}
		}

		//! 限界突破素材として消費した時の基本確率
		public float limitbreakMaterialProb {
			get {
				return limitbreak_material_prob_;
			}

			set {
				limitbreak_material_prob_ = value;
			}
		}

		//! 限界突破素材の失敗時付与確率
		public float limitbreakMaterialFailureBonusProb {
			get {
				return limitbreak_material_failure_bonus_prob_;
			}

			set {
				limitbreak_material_failure_bonus_prob_ = value;
			}
		}

		//!	錬成によって上昇する錬成レベルをランダムで取得
		public int GetEnhanceLevelByRandomChoice()
		{
			// Picks a level by cumulative weights, where each entry's Item1 is a weight and Item2
			// is the level returned. With (60,1),(30,2),(10,3) the total is 100; a roll of 75
			// fails 75<60 and drops to 15, then passes 15<30 and returns 2. The roll lies in [0,
			// total_ratio_), so it relies on total_ratio_ matching the list.
			int rnd_value = UnityEngine.Random.Range(0, total_ratio_);

			foreach(Tuple<int, int> tuple in enhance_ratio_list_)
			{
				if(rnd_value < tuple.Item1) {
					return tuple.Item2;
				}
				rnd_value -= tuple.Item1;
			}

			// Reached when the list is empty or when no entry absorbs the roll.
			return 0;
		}

		//! 特殊能力ガチャ素材として使用した時に確率で付与を成功するかどうか
		public bool IsSuccessGachaProperty(float bonus_prob)
		{
			// Unity's float Range includes both ends, so a sum of 1 or more always succeeds; a
			// base of 0.3 plus a bonus of 0.1 succeeds on rolls up to 0.4. The stored
			// failure-bonus value is not added here.
			return UnityEngine.Random.Range(0.0f, 1.0f) <= property_material_prob_ + bonus_prob;
		}

		//! 限界突破素材として使用した時に確率で付与を成功するかどうか
		public bool IsSuccessGachaLimitbreak(float bonus_prob)
		{
			return UnityEngine.Random.Range(0.0f, 1.0f) <= limitbreak_material_prob_ + bonus_prob;
		}

		//!	錬成によって上昇する錬成レベルの確率定義を設定.
		public void SetEnhanceLevelProb(List<Tuple<int, int>> prob_list)
		{
			// The entries are copied, so later edits to the passed list leave this table
			// unchanged; a null list makes AddRange throw after the old entries have already been
			// cleared.
			enhance_ratio_list_.Clear();
			enhance_ratio_list_.AddRange(prob_list);

			// The total is rebuilt from scratch so that the roll range in
			// GetEnhanceLevelByRandomChoice matches the current weights.
			total_ratio_ = 0;
			foreach(Tuple<int, int> tuple in enhance_ratio_list_) {
				total_ratio_ += tuple.Item1;
			}
		}

		// データメンバ
		private CombinableItemType combinable_type_ = CombinableItemType.Unknown;
		private int grade_ = 0;
		private int material_gain_exp_ = 0;
		private int material_use_price_ = 0;
		private CurrencyType material_use_price_type_ = CurrencyType.Unknown; // 例 ゴールド
		private float property_material_prob_ = 0.0f;
		private float property_material_failure_bonus_prob_ = 0.0f;
		private float limitbreak_material_prob_ = 0.0f;
		private float limitbreak_material_failure_bonus_prob_ = 0.0f;
		private List<Tuple<int, int>> enhance_ratio_list_ = new List<Tuple<int, int>>();
		private int total_ratio_ = 0;
	}
}
