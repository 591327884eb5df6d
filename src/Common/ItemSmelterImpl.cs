/*
 * Runs item upgrades against the item store given to Init: experience gain, enhancement,
 * elevation, combining, property level-up, limit break and sub-ability regeneration. It also
 * answers whether any of these is currently possible for an item. Each action method looks the
 * target up by unique ID through owner_, checks the item type and material, spends material
 * through owner_ or an overlap binder, changes the item and then raises the matching event. The
 * Is...able predicates reuse the Get...Material lists, add a currency check through the currency
 * manager, and HasSmeltable ORs them together. Init must run first, because every method
 * dereferences owner_.
 */
using System.Collections.Generic;
using System;

namespace Common
{
    public class ItemSmelterImpl : ItemSmelter
    {
        #region Fields
        /// <summary>
        /// Item store that every lookup, removal and material list goes through. It is null until
        /// Init and null again after UnInit, and any method here called then throws
        /// NullReferenceException.
        /// </summary>
        private ItemInfoManagerImpl owner_;
        #endregion

        #region Event
        /// <summary>
        /// Events are raised only when a handler is attached. Success, fail, level, elevation,
        /// combine and sub-ability events come after the item has been changed. The Try events come
        /// after material is spent but before the roll.
        /// </summary>
        public event OnExpUp onExpUp;
        public event OnLevelUp onLevelUp;
        public event OnTryEnhanceUp onTryEnhanceUp;
        public event OnSuccessEnhanceUp onSuccessEnhanceUp;
        public event OnFailEnhanceUp onFailEnhanceUp;
        public event OnChangeSubAbility onChangeSubAbility;
        public event OnElevation onElevation;
        public event OnCombine onCombine;
        public event OnTryPropertyUp onTryPropertyUp;
        public event OnSuccessPropertyUp onSuccessPropertyUp;
        public event OnFailPropertyUp onFailPropertyUp;
        public event OnLimitbreakLevelUp onLimitbreakLevelUp;
        #endregion

        #region Method
        public void Init(ItemInfoManagerImpl owner)
        {
            this.owner_ = owner;
        }

        public void UnInit()
        {
            this.owner_ = null;
        }


        // 経験値アップ素材
        public List<ItemInfo> GetExpUpMaterialItemInfoList(ItemInventoryType type)
        {
            List<ItemInfo> info_list;
            // Candidates are limited to the inventory type the caller passes, and IsExpUpable
            // passes the target's own inventory type.
            info_list = this.owner_.inventory.GetItemInfoListByInventoryType(type);

            // 装備中のものを除く
            info_list.RemoveAll(v => v.isEquiped);

            return info_list;
        }

        // 強化素材
        public List<CombinableItemOverlapBinder> GetEnhanceMaterialItemInfoBinderList(CombinableItemType type)
        {
            List<CombinableItemOverlapBinder> binder_list = new List<CombinableItemOverlapBinder>();
            // Walks every combinable item ID the table lists for this type and keeps only the
            // stacks actually owned. The result follows table order and may be empty.
            List<int> list = GameTable<ItemTableDataManager>.instance.GetCombinableItemIDListByType(type);
            foreach (int i in list)
            {
                CombinableItemOverlapBinder b = this.owner_.GetItemOverlapBinderByItemID<CombinableItemOverlapBinder>(i);
                // A missing binder for an item never owned is skipped, and so is a stack whose
                // count has dropped to 0.
                if ((null != b) && (0 < b.count))
                {
                    binder_list.Add(b);
                }
            }
            return binder_list;
        }

        // 昇天の神儀
        public List<CombinableItemOverlapBinder> GetElevationMaterialItemInfoList(CombinableItemType type)
        {
            var binder_list = new List<CombinableItemOverlapBinder>();
            // Same selection as the enhancement list: table IDs of the given combinable type, kept
            // only when an owned stack has a count above zero. IsElevationable feeds it the
            // equipment's elevation material type.
            var list = GameTable<ItemTableDataManager>.instance.GetCombinableItemIDListByType(type);
            foreach (var i in list)
            {
                var b = this.owner_.GetItemOverlapBinderByItemID<CombinableItemOverlapBinder>(i);
                if ((null != b) && (0 < b.count))
                {
                    binder_list.Add(b);
                }
            }
            return binder_list;
        }

        public List<ItemInfo> GetCombineMaterialItemInfoList(ItemInventoryType type)
        {
            List<ItemInfo> info_list;
            info_list = this.owner_.inventory.GetItemInfoListByInventoryType(type);

            // Keeps only unequipped equipment that is already at maximum level. IsCombineable
            // narrows this further to the same grade and drops the target itself.
            info_list.RemoveAll(
                v => ItemType.Equipment != v.itemType
                    || v.isEquiped
                    || !v.isMaxLevel        // 最大レベル以外弾く
                    );

            return info_list;
        }

        public List<ItemInfo> GetPropertyMaterialItemInfoList(int property_id)
        {
            List<ItemInfo> ret_material_info = new List<ItemInfo>();

            // Equipment qualifies only if its table data names the same property level data ID, it
            // has a property, and it is not equipped.
            List<EquipmentItemInfo> info_list = this.owner_.GetItemInfoListByType<EquipmentItemInfo>(ItemType.Equipment);

            info_list.RemoveAll(
                v =>
                    property_id != v.equipmentItemTableData.propertyLevelDataID
                    || v.isEquiped 
                    || !v.hasProperty
                    );

            ret_material_info.AddRange(info_list.ConvertAll(v => (ItemInfo)v));

            // Every combinable of the Property kind is appended without checking property_id or
            // count. The result lists equipment candidates first and then these.
            List<CombinableItemInfo> info_list2 = this.owner_.GetItemInfoListByType<CombinableItemInfo>(ItemType.Combinable);
            info_list2.RemoveAll(
                v => CombinableItemType.Property != v.combinableItemType
                );

            ret_material_info.AddRange(info_list2.ConvertAll(v => (ItemInfo)v));

            return ret_material_info;
        }

        public List<ItemInfo> GetLimitbreakMaterialItemInfoList()
        {
            List<ItemInfo> ret_material_info = new List<ItemInfo>();

            List<EquipmentItemInfo> info_list = this.owner_.GetItemInfoListByType<EquipmentItemInfo>(ItemType.Equipment);

            // Drops equipment that cannot be limit broken or that is equipped; comparing isEquiped
            // with a true local is the same as testing it directly.
            info_list.RemoveAll(
                v =>
                    {
                        bool result = true;
                        return (!v.isLimitbreakable
                                || (result == v.isEquiped));
                    }
                );

            ret_material_info.AddRange(info_list.ConvertAll(v => (ItemInfo)v));

            // Limitbreak combinables are appended unfiltered after the equipment, so this list
            // does not depend on which item is being limit broken.
            List<CombinableItemInfo> info_list2 = this.owner_.GetItemInfoListByType<CombinableItemInfo>(ItemType.Combinable);
            info_list2.RemoveAll(
                v => CombinableItemType.Limitbreak != v.combinableItemType
                );

            ret_material_info.AddRange(info_list2.ConvertAll(v => (ItemInfo)v));

            return ret_material_info;
        }

        public bool ExpUpItem(int uid, List<ItemInfo> material_list)
        {
            // Returns false without side effects when the target or the list is missing. Only
            // Equipment and Gem targets can succeed; any other type falls through with result
            // still false.
            ItemInfoImpl info = this.owner_.GetItemInfoImplByUniqueID(uid);
            if ((null == info) || (null == material_list))
            {
                return false;
            }

            var result = false;
            // Captured before ExpUp so onLevelUp fires only when the added experience actually
            // changed the level, and it receives the old level.
            int prev_level = info.level;

            if (ItemType.Equipment == info.itemType)
            {
                var equipment_item_info = info as EquipmentItemInfoImpl;
                // All or nothing: if even one material's item ID is not usable for this equipment,
                // nothing is spent and the item stays unchanged.
                if (false == material_list.Exists(v => (false == equipment_item_info.IsUsableExpMaterial(v.itemID))))
                {
                    // The experience added is the total that GetUseMaterialExp computes over the
                    // whole material list.
                    equipment_item_info.ExpUp(material_list.GetUseMaterialExp());
                    result = true;
                }
            }
            else if (ItemType.Gem == info.itemType)
            {
                var gem_item_info = info as GemItemInfoImpl;
                if (false == material_list.Exists(v => (false == gem_item_info.IsUsableExpMaterial(v.itemID))))
                {
                    gem_item_info.ExpUp(material_list.GetUseMaterialExp());
                    result = true;
                }
            }

            if (result)
            {
                // 使用したアイテムを消費.
                this.owner_.RemoveItemInfoByItemList(material_list);
                // Materials are removed from the store before the events fire, so handlers already
                // see the trimmed inventory. The event gets the same experience total and the
                // number of materials used.
                if (null != onExpUp) { onExpUp(info, material_list.GetUseMaterialExp(), material_list.Count); }

                // レベルが上がったらレベルアップ通知.
                if (null != onLevelUp && (info.level != prev_level)) { onLevelUp(info, prev_level); }
            }

            return result;
        }

        public bool EnhanceUpItem(int uid, CombinableItemOverlapBinder material, CombinableItemOverlapBinder protect_material)
        {
            // Only equipment can be enhanced. After the null checks, a gem or any other type
            // returns false.
            ItemInfoImpl info = this.owner_.GetItemInfoImplByUniqueID(uid);
            if (null == info || null == material)
            {
                return false;
            }

            if (ItemType.Equipment == info.itemType)
            {
                var equipment_item_info = info as EquipmentItemInfoImpl;
                if (!equipment_item_info.IsUsableEnhaceMaterial(material.itemID))
                {
                    return false;
                }

                // The protect material is optional, but if one is supplied it must be a usable
                // kind. Otherwise the attempt is refused before anything is spent.
                if (null != protect_material && !equipment_item_info.IsUsableEnhanceProtectMaterial(protect_material.itemID))
                {
                    return false;
                }

                // Costs come from the table row for the next enhance level, so the amount needed
                // depends on the current level.
                ItemEnhanceLevelTableData tdata = equipment_item_info.nextEnhanceLevelTableData;
                // Example: if the row asks for 3 and the stack holds 2, nothing is spent and false
                // is returned.
                if (!material.IsConsumable(tdata.materialItemCount))
                {
                    return false;
                }

                bool protect_succcess = false;

                // From here on the attempt is committed: the main material is spent whether the
                // roll succeeds or not.
                material.Consume(tdata.materialItemCount);

                if (null != protect_material)
                {
                    // A protect stack that is too small is not used at all. Nothing is taken from
                    // it and protect_succcess stays false, so a failure below still lowers the
                    // level.
                    if (protect_material.IsConsumable(tdata.materialProtectItemCount))
                    {
                        protect_material.Consume(tdata.materialProtectItemCount);


                        protect_succcess = true;
                    }
                }

                // 強化を試みている事の通知.
                if (null != onTryEnhanceUp) { onTryEnhanceUp(equipment_item_info, tdata.materialProtectItemCount); }

                {//強化抽選.
                    int prev_level = equipment_item_info.enhanceLevel;

                    // isSuccessGacha performs the success roll on the next-level row. On success,
                    // the amount added comes from the material binder's random choice, not from
                    // the row.
                    if (tdata.isSuccessGacha)
                    {
                        equipment_item_info.EnhanceLevelUp(material.GetEnhanceLevelByRandomChoice());
                        if (null != onSuccessEnhanceUp) { onSuccessEnhanceUp(equipment_item_info, prev_level); }
                    }
                    else
                    {
                        // The level drops on failure only when no protection was actually
                        // consumed. onFailEnhanceUp fires either way, with the level from before
                        // the roll.
                        if (false == protect_succcess)
                        {
                            equipment_item_info.EnhanceLevelDown();
                        }
                        if (null != onFailEnhanceUp) { onFailEnhanceUp(equipment_item_info, prev_level); }
                    }
                }

                // true means an attempt was made and paid for, not that it succeeded. The outcome
                // is told only through the success and fail events.
                return true;
            }

            return false;
        }

        public bool ElevationItem(int uid, ItemOverlapBinder material)
        {
            // Equipment and gems are handled in separate branches; any other item type, or a
            // missing item, returns false.
            ItemInfoImpl info = this.owner_.GetItemInfoImplByUniqueID(uid);
            if (null == info)
            {
                return false;
            }

            if (ItemType.Equipment == info.itemType)
            {
                // Material is required only for equipment. The Gem branch below neither checks nor
                // spends it.
                if (null == material)
                {
                    return false;
                }

                var equipment_item_info = info as EquipmentItemInfoImpl;
                if (!equipment_item_info.IsUsableElevationMaterial(material.itemID))
                {
                    return false;
                }

                // For elevation, the material count is a fixed value from the equipment's own
                // table row, not from a per-level row.
                var tdata = equipment_item_info.equipmentItemTableData;
                if (!material.IsConsumable(tdata.elevationMaterialItemCount))
                {
                    return false;
                }

                // Read before Elevation so onElevation can report the grade the item had before.
                int prev_grade = equipment_item_info.grade;

                material.Consume(tdata.elevationMaterialItemCount);

                equipment_item_info.Elevation();
                if (null != onElevation) { onElevation(equipment_item_info, prev_grade); }

                return true;
            }
            else if (ItemType.Gem == info.itemType)
            {
                // Gems are elevated as soon as they are found, with no material or table checks in
                // this method.
                int prev_grade = info.grade;
                var gem_item_info = info as GemItemInfoImpl;
                gem_item_info.Elevation();
                if (null != onElevation) { onElevation(gem_item_info, prev_grade); }
                return true;
            }

            return false;
        }

        public bool CombineItem(int uid, ItemInfo material)
        {
            ItemInfoImpl info = this.owner_.GetItemInfoImplByUniqueID(uid);
            if ((null == info) || (null == material))
            {
                return false;
            }

            if (ItemType.Equipment == info.itemType)
            {
                var equipment_item_info = info as EquipmentItemInfoImpl;
                // Both the target's table flag and IsUsableCombineMaterial must pass. material is
                // cast with as, so a non-equipment material reaches that check as null.
                if (!equipment_item_info.equipmentItemTableData.isCombinable)
                {
                    return false;
                }

                if (!equipment_item_info.IsUsableCombineMaterial(material as EquipmentItemInfo))
                {
                    return false;
                }

                // The material is deleted from the store before the target changes, and combining
                // has no failure roll.
                this.owner_.RemoveItemInfoByUID(material.uniqueID);
                equipment_item_info.Combine();
                if (null != onCombine) { onCombine(equipment_item_info); }
                return true;
            }

            return false;
        }

        public bool PropertyLevelUpItem(int uid, ItemInfo material)
        {
            ItemInfoImpl info = this.owner_.GetItemInfoImplByUniqueID(uid);
            if ((null == info) || (null == material))
            {
                return false;
            }

            if (ItemType.Equipment == info.itemType)
            {
                EquipmentItemInfoImpl equipment_item_info = info as EquipmentItemInfoImpl;
                // A target without a property is refused before any material is touched.
                if (false == equipment_item_info.hasProperty)
                {
                    return false;
                }

                if (false == equipment_item_info.IsUsablePropertyLevelMaterial(material))
                {
                    return false;
                }

                // Two material kinds are handled. An equipment item is spent whole by removing it,
                // while a combinable is looked up by item ID and spent as a count from its stack.
                if (ItemType.Equipment == material.itemType)
                {
                    EquipmentItemInfo emi = material as EquipmentItemInfo;
                    EquipmentItemTableData emitd = emi.equipmentItemTableData;
                    this.owner_.RemoveItemInfoByUID(material.uniqueID);
                    // onTryPropertyUp fires after the material is gone but before the roll decides
                    // the outcome.
                    if (null != onTryPropertyUp) { onTryPropertyUp(equipment_item_info); }

                    // The bonus probability stored on the target is passed into the material's
                    // roll. Example: two failures with a material whose failure bonus is 0.05
                    // leave propertyBonusProb at 0.10 for the third try, and a success sets it
                    // back to 0.
                    int prev_level = equipment_item_info.propertyLevel;

                    //素材使用補正を付けて強化側を判定.
                    if (emitd.IsSuccessGachaProperty(equipment_item_info.propertyBonusProb))
                    {
                        equipment_item_info.propertyBonusProb = 0.0f;   //成功したら確率は使う前の確率にリセット.
                        equipment_item_info.PropertyLevelUp();
                        if (null != onSuccessPropertyUp) { onSuccessPropertyUp(equipment_item_info, prev_level); }
                    }
                    else
                    {
                        equipment_item_info.propertyBonusProb += emitd.propertyMaterialFailureBonusProb;    //失敗時に確率に加算.
                        if (null != onFailPropertyUp) { onFailPropertyUp(equipment_item_info, prev_level); }
                    }
                }
                else if(ItemType.Combinable == material.itemType)
                {
                    // The binder is found by item ID, not through the passed ItemInfo. The amount
                    // spent comes from the target's current property level row, while the roll and
                    // failure bonus come from the material's table data.
                    CombinableItemOverlapBinder cio = this.owner_.GetItemOverlapBinderByItemID<CombinableItemOverlapBinder>(material.itemID);
                    CombinableItemTableData citd = cio.combinableItemTableData;
                    cio.Consume(equipment_item_info.propertyLevelTableData.materialCount);
                    if (null != onTryPropertyUp) { onTryPropertyUp(equipment_item_info); }

                    int prev_level = equipment_item_info.propertyLevel;

                    //素材使用補正を付けて強化側を判定.
                    if (citd.IsSuccessGachaProperty(equipment_item_info.propertyBonusProb))
                    {
                        equipment_item_info.propertyBonusProb = 0.0f;   //成功したら確率は使う前の確率にリセット.
                        equipment_item_info.PropertyLevelUp();
                        if (null != onSuccessPropertyUp) { onSuccessPropertyUp(equipment_item_info, prev_level); }
                    }
                    else
                    {
                        equipment_item_info.propertyBonusProb += citd.propertyMaterialFailureBonusProb;    //失敗時に確率に加算.
                        if (null != onFailPropertyUp) { onFailPropertyUp(equipment_item_info, prev_level); }
                    }
                }

                // Returns true even for a material of neither type, in which case nothing is spent
                // or rolled. true reports an attempt, not a success.
                return true;
            }

            return false;
        }

        public bool LimitbreakLevelUpItem(int uid, ItemInfo material)
        {
            ItemInfoImpl info = this.owner_.GetItemInfoImplByUniqueID(uid);
            if ((null == info) || (null == material))
            {
                return false;
            }

            if (ItemType.Equipment == info.itemType)
            {
                EquipmentItemInfoImpl equipment_item_info = info as EquipmentItemInfoImpl;
                if (false == equipment_item_info.isLimitbreakable)
                {
                    return false;
                }

                if (false == equipment_item_info.IsUsableLimitbreakMaterial(material))
                {
                    return false;
                }

                // Same flow as property level-up, but with limitbreakBonusProb and no try or fail
                // event. Only a success raises onLimitbreakLevelUp, so a failed attempt shows only
                // as spent material and a larger bonus.
                if (ItemType.Equipment == material.itemType)
                {
                    EquipmentItemInfo emi = material as EquipmentItemInfo;
                    EquipmentItemTableData emitd = emi.equipmentItemTableData;
                    this.owner_.RemoveItemInfoByUID(material.uniqueID);

                    //素材使用補正を付けて限界突破を判定.
                    if (emitd.IsSuccessGachaLimitbreak(equipment_item_info.limitbreakBonusProb))
                    {
                        // Taken only on the success path, just before the level changes, to report
                        // the old level to onLimitbreakLevelUp.
                        int prev_level = equipment_item_info.limitbreakLevel;

                        equipment_item_info.limitbreakBonusProb = 0.0f;   //成功したら確率は使う前の確率にリセット.
                        equipment_item_info.LimitbreakLevelUp();
                        if (null != onLimitbreakLevelUp) { onLimitbreakLevelUp(equipment_item_info, prev_level); }
                    }
                    else
                    {
                        equipment_item_info.limitbreakBonusProb += emitd.limitbreakMaterialFailureBonusProb;    //失敗時に確率に加算.
                    }
                }
                else if (ItemType.Combinable == material.itemType)
                {
                    CombinableItemOverlapBinder cio = this.owner_.GetItemOverlapBinderByItemID<CombinableItemOverlapBinder>(material.itemID);
                    CombinableItemTableData citd = cio.combinableItemTableData;
                    // The stack is charged the material count of the next limit-break level row,
                    // not the current one.
                    cio.Consume(equipment_item_info.nextLimitbreakLevelTableData.materialCount);

                    //素材使用補正を付けて限界突破を判定.
                    if (citd.IsSuccessGachaLimitbreak(equipment_item_info.limitbreakBonusProb))
                    {
                        int prev_level = equipment_item_info.limitbreakLevel;

                        equipment_item_info.limitbreakBonusProb = 0.0f;   //成功したら確率は使う前の確率にリセット.
                        equipment_item_info.LimitbreakLevelUp();
                        if (null != onLimitbreakLevelUp) { onLimitbreakLevelUp(equipment_item_info, prev_level); }
                    }
                    else
                    {
                        equipment_item_info.limitbreakBonusProb += citd.limitbreakMaterialFailureBonusProb;    //失敗時に確率に加算.
                    }
                }

                return true;
            }

            return false;
        }

        public bool HasSmeltableInItemList()
        {
            // Stops at the first equipment item that has any upgrade available. Items of other
            // types are not checked.
            List<EquipmentItemInfo> list = this.owner_.GetItemInfoListByType<EquipmentItemInfo>(ItemType.Equipment);
            foreach (EquipmentItemInfo info in list)
            {
                if (true == HasSmeltable(info.uniqueID))
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasSmeltable(int unique_id)
        {
            // Short-circuits in this order, so later predicates are not evaluated once one returns
            // true.
            return (this.IsExpUpable(unique_id) ||
                    this.IsEnhanceUpable(unique_id) ||
                    this.IsElevationable(unique_id) ||
                    this.IsCombineable(unique_id) ||
                    this.IsPropertyable(unique_id) || 
                    this.IsLimitbreakable(unique_id));
        }

        public bool IsExpUpable(int unique_id)
        {
            // 基本情報のチェック
            EquipmentItemInfo info = this.owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(unique_id);
            // Every predicate treats a null lookup result as not possible.
            if (null == info) { return false; }

            // 既に最大レベルなら不可能
            if (info.isMaxLevel) { return false; }

            // 可能な素材が0なら不可能
            List<ItemInfo> material_info = this.GetExpUpMaterialItemInfoList(info.itemInventoryType);
            // The target is removed so it cannot count as its own material. The price is computed
            // over the whole remaining candidate list, as if every candidate were used.
            material_info.RemoveAll(item => item.uniqueID == info.uniqueID);
            if ((null == material_info) || (0 >= material_info.Count)) { return false; }

            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(material_info.GetUseMaterialPriceType(), material_info.GetUseMaterialPrice()))
            {
                return false;
            }

            return true;
        }

        public bool IsEnhanceUpable(int unique_id)
        {
            // 基本情報のチェック
            EquipmentItemInfo info = this.owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(unique_id);
            if (null == info) { return false; }

            // 既に最大レベルなら不可能
            if (info.isMaxEnhanceLevel) { return false; }

            // 可能な素材が0なら不可能
            List<CombinableItemOverlapBinder> material_info = this.GetEnhanceMaterialItemInfoBinderList(info.equipmentItemTableData.enhanceMaterialType);

            // 現在の強化レベルで消費する素材ですべて
            // 消費ができない場合は強化不可能.

            if ((null == material_info) || (0 >= material_info.Count))
            {
                return false;
            }

            // Every owned stack of the enhance material type must hold at least the next level's
            // materialItemCount. Example: with 3 required, stacks of 5 and 2 make this return
            // false at the second.
            foreach (CombinableItemOverlapBinder c in material_info)
            {
                if (c.count < info.nextEnhanceLevelTableData.materialItemCount)
                {
                    return false;
                }
            }

            // The price also comes from the next enhance level row.
            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(info.nextEnhanceLevelTableData.priceType, info.nextEnhanceLevelTableData.price))
            {
                return false;
            }

            return true;
        }

        public bool IsElevationable(int unique_id)
        {
            // 基本情報のチェック
            EquipmentItemInfo info = this.owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(unique_id);
            if (null == info) { return false; }

            if (!info.equipmentItemTableData.isElevationable)
            {
                return false;
            }

            // Elevation requires maximum level, and so do combining and limit breaking.
            if (!info.isMaxLevel)
            {
                return false;
            }

            List<CombinableItemOverlapBinder> material_info = this.GetElevationMaterialItemInfoList(info.equipmentItemTableData.elevationMaterialType);

            if ((null == material_info) || (0 >= material_info.Count))
            {
                return false;
            }

            // Same stack rule as enhancement, using the fixed elevationMaterialItemCount from the
            // equipment's table row.
            foreach (CombinableItemOverlapBinder c in material_info)
            {
                if (c.count < info.equipmentItemTableData.elevationMaterialItemCount)
                {
                    return false;
                }
            }

            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(info.equipmentItemTableData.elevationPriceType, info.equipmentItemTableData.elevationPrice))
            {
                return false;
            }

            return true;
        }

        public bool IsCombineable(int unique_id)
        {
            // 基本情報
            EquipmentItemInfo info = this.owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(unique_id);
            if (null == info) { return false; }

            // 合成可能なものでなければ不可能
            if (!info.equipmentItemTableData.isCombinable)
            {
                return false;
            }

            if (!info.isMaxLevel)
            {
                return false;
            }

            // 可能な素材が0なら不可能
            List<ItemInfo> material_info = this.GetCombineMaterialItemInfoList(info.itemInventoryType);
            material_info.RemoveAll(item => item.uniqueID == info.uniqueID);        // 自分は省く
            material_info.RemoveAll(item => item.grade != info.grade);      // グレードが違うものは省く。
            // What remains is unequipped, max-level equipment of the same inventory type and
            // grade, other than the target.
            if ((null == material_info) || (0 >= material_info.Count)) { return false; }

            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(info.equipmentItemTableData.combinePriceType, info.equipmentItemTableData.combinePrice))
            {
                return false;
            }

            return true;
        }

        public bool IsPropertyable(int unique_id)
        {
            // 基本情報
            EquipmentItemInfo info = this.owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(unique_id);
            if (null == info) { return false; }

            //属性がない装備の場合は、属性アップ不可能
            if (!info.hasProperty)
            {
                return false;
            }

            // 可能な素材が0なら不可能
            List<ItemInfo> material_info = this.GetPropertyMaterialItemInfoList(info.propertyLevelTableData.id);
            // Candidates are matched on the id of the target's current property level row.
            // Combinable Property items stay in the list whatever their count.
            material_info.RemoveAll(item => item.uniqueID == info.uniqueID);
            if ((null == material_info) || (0 >= material_info.Count)) { return false; }

            // The price comes from the current property level row, unlike enhancement and limit
            // break, which read the next row.
            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(info.propertyLevelTableData.priceType, info.propertyLevelTableData.price))
            {
                return false;
            }

            return true;
        }

        public bool IsLimitbreakable(int unique_id)
        {
            // 基本情報
            EquipmentItemInfo info = this.owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(unique_id);
            if (null == info) { return false; }

            // 限界突破できない、または最大レベルでなければ不可能
            if (!info.isLimitbreakable || !info.isMaxLevel)
            {
                return false;
            }

            // 可能な素材が0なら不可能
            List<ItemInfo> material_info = this.GetLimitbreakMaterialItemInfoList();
            // The candidate list is global, not tied to this item. Any unequipped limit-breakable
            // equipment or any Limitbreak combinable lets this pass once the state checks hold.
            if ((null == material_info) || (0 >= material_info.Count)) { return false; }

            // The price comes from the next limit-break level row.
            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(info.nextLimitbreakLevelTableData.priceType, info.nextLimitbreakLevelTableData.price))
            {
                return false;
            }

            return true;
        }

        public bool GenerateSubAbilityByUID(int uid, List<AbilityType> fix_list)
        {
            // Only equipment gets new sub-abilities. fix_list is passed unchanged to
            // GenerateSubAbility, and the event fires after regeneration.
            ItemInfoImpl info = owner_.GetItemInfoImplByUniqueID(uid);

            if (null == info)
            {
                return false;
            }

            if (ItemType.Equipment == info.itemType)
            {
                var equipment_item_info = info as EquipmentItemInfoImpl;
                equipment_item_info.GenerateSubAbility(fix_list);
                if (null != onChangeSubAbility) { onChangeSubAbility(equipment_item_info); }
                return true;
            }

            return false;
        }
        #endregion

        #region Delegate
        /// <summary>
        /// ExpUpItem passes the materials' experience total as the second argument and the number
        /// of materials as the third.
        /// </summary>
        public delegate void OnExpUp(ItemInfo info, int prev_exp, int material_count);
        /// <summary>
        /// prev_level is the level before the change; the item passed already holds the new level.
        /// </summary>
        public delegate void OnLevelUp(ItemInfo info, int prev_level);
        /// <summary>
        /// protect_count is the protect count the table row calls for. It is passed whether or not
        /// protection was actually consumed.
        /// </summary>
        public delegate void OnTryEnhanceUp(ItemInfo info, int protect_count);
        public delegate void OnSuccessEnhanceUp(ItemInfo info, int prev_level);
        public delegate void OnFailEnhanceUp(ItemInfo info, int prev_level);
        public delegate void OnChangeSubAbility(ItemInfo info);
        /// <summary>
        /// prev is the grade before elevation, for both equipment and gems.
        /// </summary>
        public delegate void OnElevation(ItemInfo info, int prev);
        public delegate void OnCombine(ItemInfo info);
        public delegate void OnTryPropertyUp(ItemInfo info);
        public delegate void OnSuccessPropertyUp(ItemInfo info, int prev_level);
        public delegate void OnFailPropertyUp(ItemInfo info, int prev_level);
        /// <summary>
        /// prev is the limit-break level before the increase; the event is raised only on success.
        /// </summary>
        public delegate void OnLimitbreakLevelUp(ItemInfo info, int prev);
        #endregion
    }
}
