/*
 * One equipment item: where it is equipped, its exp, enhance, property and limitbreak levels with
 * their current and next table rows, set membership, material data, usability checks for each
 * upgrade kind, previews of the upgraded item, and main and sub ability data.
 */
namespace Common
{
	public interface EquipmentItemInfo : ItemInfo {
		/// <summary>
		/// Only equipSlotUID and equipSlotIndex have setters; every other member is read-only
		/// through this interface.
		/// </summary>
		int equipSlotUID {get; set;}
		int equipSlotIndex {get; set;}
		
		int gemEquipSlotUID {get;}
		
		int absoluteExp { get; }
		int relativeExp { get; }
		float relativeExpRate { get; }

		int maxEnhanceLevel {get;}
		bool isMaxEnhanceLevel {get;}
		int maxLevel {get;}

		int propertyLevel {get;}
		/// <summary>
		/// Property and limitbreak each pair a level with a float bonus chance, the same type as
		/// the bonus_prob taken by CombinableItemTableData's gacha checks.
		/// </summary>
		float propertyBonusProb {get;}
		bool hasProperty {get;}

		int limitbreakLevel {get;}
		float limitbreakBonusProb {get;}
		bool isLimitbreakable {get;}

		int setAbilityID {get;}
		bool isSetItem {get;}

		string equipmentName {get;}
		
		// MaterialData
		int materialGainExp {get;}
		CurrencyType materialUsePriceType {get;}
		int materialUsePrice {get;}

		EquipmentItemType equipmentItemType { get; }
		EquipmentItemTableData equipmentItemTableData {get;}
		GemItemEquipSlot gemEquipSlot {get;}

		ItemLevelTableData levelTableData {get;}
		ItemSubAbilityTableData subAbilityTableData {get;}
		ItemEnhanceLevelTableData enhanceLevelTableData {get;}
		ItemEnhanceLevelTableData nextEnhanceLevelTableData {get;}
		ItemPropertyLevelTableData propertyLevelTableData {get;}
		ItemPropertyLevelTableData nextPropertyLevelTableData {get;}
		ItemLimitbreakLevelTableData limitbreakLevelTableData {get;}
		ItemLimitbreakLevelTableData nextLimitbreakLevelTableData {get;}

		bool IsUsableExpMaterial(int item_id);
		bool IsUsableEnhaceMaterial(int item_id);
		bool IsUsableEnhanceProtectMaterial(int item_id);
		bool IsUsableElevationMaterial(int item_id);
		/// <summary>
		/// The combine check takes an EquipmentItemInfo, the property and limitbreak checks take
		/// any ItemInfo, and the other checks take only an item ID.
		/// </summary>
		bool IsUsableCombineMaterial(EquipmentItemInfo info);
		bool IsUsablePropertyLevelMaterial(ItemInfo info);
		bool IsUsableLimitbreakMaterial(ItemInfo info);

		/// <summary>
		/// Each GetNext call returns an EquipmentItemInfo; only the level variant (exp) and the
		/// enhance variant (level) take an argument.
		/// </summary>
		EquipmentItemInfo GetNextLevelItem(int exp);
		EquipmentItemInfo GetNextEnhanceItem(int level);
		EquipmentItemInfo GetNextElevationItem();
		EquipmentItemInfo GetNextCombineItem();
		EquipmentItemInfo GetNextProprtyItem();
		EquipmentItemInfo GetNextLimitbreakItem();

		EquipmentItemInfo CloneItem();

		// Ability
		int GetCountOfMainAbilityData();
		AbilityData GetMainAbilityDataByIndex(int index);
		AbilityData GetMainAbilityDataByAbilityType(AbilityType ability_type);

		int GetCountOfSubAbilityData();
		AbilityData GetSubAbilityDataByIndex(int index);
		AbilityData GetSubAbilityDataByAbilityType(AbilityType ability_type);

		double GetAbilityValue(AbilityType ability_type);
		double GetBattlePower();
	}
}
