/*
 * Gathers the item upgrade operations: exp-up, enhance, elevation, combine, property level-up and
 * limit-break. For each one there is a method listing candidate materials, a check by unique ID,
 * and an action that takes the target UID plus its material. Actions return a bool. Outcomes are
 * also announced through events whose delegate types sit in ItemSmelterImpl.
 */
using System.Collections.Generic;

namespace Common
{
    //--------------------------------------------//
    public interface ItemSmelter
    {
        List<ItemInfo> GetExpUpMaterialItemInfoList(Common.ItemInventoryType type);
        List<CombinableItemOverlapBinder> GetEnhanceMaterialItemInfoBinderList(Common.CombinableItemType type);
        List<CombinableItemOverlapBinder> GetElevationMaterialItemInfoList(Common.CombinableItemType type);
        List<ItemInfo> GetCombineMaterialItemInfoList(Common.ItemInventoryType type);

        List<ItemInfo> GetPropertyMaterialItemInfoList(int property_id);
        List<ItemInfo> GetLimitbreakMaterialItemInfoList();

        bool ExpUpItem(int uid, List<ItemInfo> material_list);
        /// <summary>
        /// Enhancement is the only action that takes two materials, both as
        /// CombinableItemOverlapBinder; the second is a protection material.
        /// </summary>
        bool EnhanceUpItem(int uid, CombinableItemOverlapBinder material, CombinableItemOverlapBinder protect_material);
        bool ElevationItem(int uid, ItemOverlapBinder material);
        bool CombineItem(int uid, ItemInfo material);
        bool PropertyLevelUpItem(int uid, ItemInfo material);
        bool LimitbreakLevelUpItem(int uid, ItemInfo material);

        bool HasSmeltableInItemList();
        bool HasSmeltable(int unique_id);

        bool IsExpUpable(int unique_id);
        bool IsEnhanceUpable(int unique_id);
        bool IsElevationable(int unique_id);
        bool IsCombineable(int unique_id);
        bool IsPropertyable(int unique_id);
        bool IsLimitbreakable(int unique_id);

        /// <summary>
        /// Takes a list of ability types to hold fixed, the same parameter shape as
        /// ItemSubAbilityTableData's random ability lookup.
        /// </summary>
        bool GenerateSubAbilityByUID(int uid, List<Common.AbilityType> fix_list);

        event ItemSmelterImpl.OnExpUp onExpUp;
        event ItemSmelterImpl.OnLevelUp onLevelUp;
        event ItemSmelterImpl.OnTryEnhanceUp onTryEnhanceUp;
        event ItemSmelterImpl.OnSuccessEnhanceUp onSuccessEnhanceUp;
        event ItemSmelterImpl.OnFailEnhanceUp onFailEnhanceUp;
        event ItemSmelterImpl.OnChangeSubAbility onChangeSubAbility;
        event ItemSmelterImpl.OnElevation onElevation;
        event ItemSmelterImpl.OnCombine onCombine;
        event ItemSmelterImpl.OnTryPropertyUp onTryPropertyUp;
        event ItemSmelterImpl.OnSuccessPropertyUp onSuccessPropertyUp;
        event ItemSmelterImpl.OnFailPropertyUp onFailPropertyUp;
        event ItemSmelterImpl.OnLimitbreakLevelUp onLimitbreakLevelUp;
    }
}
