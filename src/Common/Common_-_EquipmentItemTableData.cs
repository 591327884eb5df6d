/*
 * Defines the read-only row for equipment items. EquipmentItemTableData extends ItemTableData with
 * a category, rarity and grade, and with the IDs that tie a row to its level, enhance,
 * sub-ability, property, limit-break, set-ability and slot tables. It also carries upgrade
 * material types, prices, success probabilities and Unity model references. The EquipmentItemType
 * enum classifies these rows.
 */
using UnityEngine;

namespace Common
{ 
    public enum EquipmentItemType
    {
        Unknown = -1,

        Weapon,
        Helmet,
        Armor,
        Glove,
        Shoes,
        Necklace,
        Earring,
        Ring,

        Max,
        /// <summary>
        /// Weapon through Ring take the values 0 to 7, so Max, Count and Invalid all equal 8, and
        /// Sub is another name for Weapon (0). Because these names share values, one switch cannot
        /// list Count beside Max, or Sub beside Weapon. Inserting a new type before Max raises all
        /// three by one.
        /// </summary>
        Count = Max, Invalid = Max, Sub = Weapon,
    }

    //--------------------------------------------//
    public interface EquipmentItemTableData : ItemTableData
    {
        Common.EquipmentItemType equipmentType { get; }

        int rarity { get; }
        int grade { get; }
        int slotDataID { get; }
        int maxSlot { get; }

        int levelDataID { get; }

        int enhanceLevelDataID { get; }
        int subAbilityDataID { get; }

        int propertyLevelDataID { get; }
        int limitbreakLevelDataID { get; }
        int setAbilityDataID { get; }

        int maxLevel { get; }
        int maxEnhanceLevel { get; }

        Common.CombinableItemType expUpMaterialType { get; }
        Common.CombinableItemType enhanceMaterialType { get; }
        Common.CombinableItemType elevationMaterialType { get; }

        bool isElevationable { get; }
        int elevationItemID { get; }
        Common.CurrencyType elevationPriceType { get; }
        int elevationPrice { get; }
        int elevationMaterialItemCount { get; }

        bool isCombinable { get; }
        Common.CurrencyType combinePriceType { get; }
        int combinePrice { get; }
        int combineRewardDataID { get; }

        float propertyMaterialProb { get; }
        float propertyMaterialFailureBonusProb { get; }
        float limitbreakMaterialProb { get; }
        float limitbreakMaterialFailureBonusProb { get; }
        
        string modelPath { get; }
        string modelPath2 { get; }
        GameObject modelObject { get; }
        GameObject modelObject2 { get; }

        bool IsSuccessGachaProperty(float bonus_prob);
        bool IsSuccessGachaLimitbreak(float bonus_prob);
    }
}
