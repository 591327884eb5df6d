/*
 * Holds one table row for an equippable item: its level caps, slot count, IDs of the linked status
 * tables, elevation and combine costs, material probabilities and two attachable model paths. The
 * equipment type feeds itemInventoryType, which in turn selects the level-up, enhance and
 * elevation material types, so setting equipmentType changes all four. The two model objects are
 * loaded lazily from the asset data by their paths and then cached. Elevation and combining count
 * as available only when their target ID or reward ID is nonzero.
 */
using UnityEngine;
using Utility;

namespace Common
{
	//----------------------------------------------------------------------------------------
	//!  装備アイテムテーブルデータインターフェース実装クラス
	//*-------------------------------------------------------------------------------------
	public class EquipmentItemTableDataImpl : ItemTableDataImpl, EquipmentItemTableData
	{
		public EquipmentItemTableDataImpl() { }

		/// <summary>
		/// Helmet, Armor, Glove and Shoes share the Armor tab, and Necklace, Earring and Ring share
		/// the Accessory tab; Unknown or any unlisted type falls through to Unknown.
		/// </summary>
		public override ItemInventoryType itemInventoryType {
			get {
				switch(equipment_type_) {
				case EquipmentItemType.Weapon:		return ItemInventoryType.Weapon;

				case EquipmentItemType.Helmet:		return ItemInventoryType.Armor;
				case EquipmentItemType.Armor:		return ItemInventoryType.Armor;
				case EquipmentItemType.Glove:		return ItemInventoryType.Armor;
				case EquipmentItemType.Shoes:		return ItemInventoryType.Armor;

				case EquipmentItemType.Necklace:	return ItemInventoryType.Accessory;
				case EquipmentItemType.Earring:		return ItemInventoryType.Accessory;
				case EquipmentItemType.Ring:		return ItemInventoryType.Accessory;
				}

				return ItemInventoryType.Unknown;
			}
		}

		//! 装備種別
		public EquipmentItemType equipmentType {
			get {
				return equipment_type_;
			}
			set {
				equipment_type_ = value;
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

		//! スロットの開放データID
		public int slotDataID {
			get {
				return slot_data_id_;
			}
			set {
				slot_data_id_ = value;
			}
		}

		//! 装備最大スロット数
		public int maxSlot {
			get {
				return max_slot_;
			}
			set {
				max_slot_ = value;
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

		//! 錬成レベルのステータステーブルデータID
		public int enhanceLevelDataID {
			get {
				return enhance_level_data_id_;
			}
			set {
				enhance_level_data_id_ = value;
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

		//! 特殊能力のステータステーブルデータID
		public int propertyLevelDataID {
			get {
				return property_level_data_id_;
			}
			set {
				property_level_data_id_ = value;
			}
		}

		//! 限界突破のステータステーブルデータID
		public int limitbreakLevelDataID {
			get {
				return limitbreak_level_data_id_;
			}
			set {
				limitbreak_level_data_id_ = value;
			}
		}

		//! セット能力のステータステーブルデータID
		public int setAbilityDataID {
			get {
				return set_ability_data_id_;
			}
			set {
				set_ability_data_id_ = value;
			}
		}

		//! 強化最大レベル
		public int maxLevel {
			get {
				return max_level_;
			}
			set {
				max_level_ = value;
			}
		}

		//! 錬成最大レベル
		public int maxEnhanceLevel {
			get {
				return max_enhance_level_;
			}
			set {
				max_enhance_level_ = value;
			}
		}

		//! 経験値アップ素材タイプ
		public CombinableItemType expUpMaterialType {
			get {
				// Derived through itemInventoryType, so a Glove maps to Armor and then to
				// Armor_LevelUp; a type outside the three equipment tabs gives Unknown.
				switch( itemInventoryType )
				{
				case ItemInventoryType.Weapon:		return CombinableItemType.Weapon_LevelUp;
				case ItemInventoryType.Armor:		return CombinableItemType.Armor_LevelUp;
				case ItemInventoryType.Accessory:	return CombinableItemType.Accessory_LevelUp;
				}

				return CombinableItemType.Unknown;
			}
		}

		//! 錬成素材タイプ
		public CombinableItemType enhanceMaterialType {
			get {
				// Same derivation as expUpMaterialType, ending in the matching Enhance material.
				switch( itemInventoryType )
				{
				case ItemInventoryType.Weapon:		return CombinableItemType.Weapon_Enhance;
				case ItemInventoryType.Armor:		return CombinableItemType.Armor_Enhance;
				case ItemInventoryType.Accessory:	return CombinableItemType.Accessory_Enhance;
				}

				return CombinableItemType.Unknown;
			}
		}

		//! 昇格素材タイプ
		public CombinableItemType elevationMaterialType {
			get {
				// Same derivation again, ending in the matching Elevation material, with Unknown
				// for an unmapped equipment type.
				switch( itemInventoryType )
				{
				case ItemInventoryType.Weapon:		return CombinableItemType.Weapon_Elevation;
				case ItemInventoryType.Armor:		return CombinableItemType.Armor_Elevation;
				case ItemInventoryType.Accessory:	return CombinableItemType.Accessory_Elevation;
				}

				return CombinableItemType.Unknown;
			}
		}


		//! 昇格可能か
		public bool isElevationable {
			get {
				// An elevation item ID of 0, the default, means no elevation target is set.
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

		//! 昇格時の素材アイテムの必要個数
		public int elevationMaterialItemCount{
			get {
				return elevation_material_item_count_;
			}
			set
			{
				elevation_material_item_count_ = value;
			}
		}

		//! 合成出来るか
		public bool isCombinable{
			get {
				// Keyed on the combine reward ID rather than on the price, so a row that has a
				// price but reward ID 0 is still not combinable.
				return 0 != combine_reward_table_id_;
			}
		}

		//! 合成時の消費価格タイプ
		public CurrencyType combinePriceType {
			get {
				return combine_price_type_;
			}
			set {
				combine_price_type_ = value;
			}
		}
		
		//! 合成時の消費価格
		public int combinePrice
		{
			get {
				return combine_price_;
			}
			set
			{
				combine_price_ = value;
			}
		}

		//! 合成報酬のDataID
		public int combineRewardDataID
		{
			get {
				return combine_reward_table_id_;
			}
			set
			{
				combine_reward_table_id_ = value;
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

		//! アタッチ可能なオブジェクトパス
		public string modelPath {
			get {
				return model_path_;
			}
			set {
				// Null is stored as the empty string, so the lazy load in modelObject can rely on
				// IsNullOrEmpty and readers never get null.
				model_path_ = (null != value)? value: string.Empty;
			}
		}

		//! アタッチ可能なオブジェクトパス
		public string modelPath2 {
			get {
				return model_path2_;
			}
			set {
				model_path2_ = (null != value)? value: string.Empty;
			}
		}

		//! アタッチ可能なオブジェクト
		public GameObject modelObject {
			get {
				// Loads on the first read and caches the result, so changing modelPath later does
				// not reload while an object is cached. A lookup that returns null leaves the
				// cache empty and is retried on the next read, and Unity's overloaded null
				// comparison also makes a destroyed object load again.
				if( null == model_object_ && false == string.IsNullOrEmpty( model_path_ ) ) {
					model_object_ = GameAssetData<ActorPartObjectAssetData>.instance.GetActorPartObjectByPath( model_path_ );
				}
				return model_object_;
			}
		}

		//! アタッチ可能なオブジェクト
		public GameObject modelObject2 {
			get {
				// Same lazy caching as modelObject, keyed on modelPath2.
				if( null == model_object2_ && false == string.IsNullOrEmpty( model_path2_ ) ) {
					model_object2_ = GameAssetData<ActorPartObjectAssetData>.instance.GetActorPartObjectByPath( model_path2_ );
				}
				return model_object2_;
			}
		}

		//! 増成素材として使用した時に確率で付与を成功するかどうか
		public bool IsSuccessGachaProperty(float bonus_prob)
		{
			// One roll in [0,1], inclusive at both ends, is tested against the stored base plus
			// the caller's bonus: a base of 0.25 with a bonus of 0.5 succeeds on rolls up to 0.75.
			// The stored failure-bonus probability is not read here.
			return UnityEngine.Random.Range(0.0f, 1.0f) <= property_material_prob_ + bonus_prob;
		}

		//! 限界突破素材として使用した時に確率で付与を成功するかどうか
		public bool IsSuccessGachaLimitbreak(float bonus_prob)
		{
			// Same test as IsSuccessGachaProperty, using the limit-break base probability instead.
			return UnityEngine.Random.Range(0.0f, 1.0f) <= limitbreak_material_prob_ + bonus_prob;
		}

		// データメンバ
		private EquipmentItemType equipment_type_ = EquipmentItemType.Unknown;
		private int rarity_ = 0;
		private int grade_ = 0;
		private int slot_data_id_ = 0;
		private int max_slot_ = 0;
		private int level_data_id_ = 0;
		private int enhance_level_data_id_ = 0;
		private int sub_ability_data_id_ = 0;
		private int property_level_data_id_ = 0;
		private int limitbreak_level_data_id_ = 0;
		private int set_ability_data_id_ = 0;
		private int max_level_ = 0;
		private int max_enhance_level_ = 0;
		private int elevation_item_id_ = 0;
		private CurrencyType elevation_price_type_ = CurrencyType.Unknown; // 例 ゴールド
		private int elevation_price_ = 0;
		private int elevation_material_item_count_ = 0;
		private CurrencyType combine_price_type_ = CurrencyType.Unknown; // 例 ゴールド
		private int combine_price_;
		private int combine_reward_table_id_ = 0;
		private float property_material_prob_ = 0.0f;
		private float property_material_failure_bonus_prob_ = 0.0f;

		private float limitbreak_material_prob_ = 0.0f;
		private float limitbreak_material_failure_bonus_prob_ = 0.0f;

		private string model_path_ = string.Empty;
		private string model_path2_ = string.Empty;

		private GameObject model_object_ = null;
		private GameObject model_object2_ = null;
	}
}
