/*
 * Keeps the live state of one owned equipment item (equipped slot, experience, enhance, property
 * and limit-break levels, random sub-abilities and its gem slot) and turns it into ability values
 * and a battle power. The level, enhance, property, limit-break and sub-ability rows are looked up
 * in game tables by IDs on the item's table row and cached in fields. Each cache is refreshed when
 * its key (table ID, level or experience) no longer matches. The mutators (ExpUp,
 * EnhanceLevelUp/Down, Elevation, Combine, PropertyLevelUp, LimitbreakLevelUp) change the stored
 * numbers and then raise onSmelt followed by onChangeBattlePower. The GetNext*Item methods copy
 * the item into one reused scratch instance and apply a mutation there to preview the result, and
 * the state round-trips through LitJson data.
 */
namespace Common
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// equipmentItemTableData casts the inherited item row, so nearly every table-driven member
    /// here requires itemID to name an equipment row.
    /// </summary>
    public class EquipmentItemInfoImpl : ItemInfoImpl, EquipmentItemInfo, ItemInfo
    {
        /// <summary>
        /// Zero means not equipped; isEquiped tests only this UID, never the slot index.
        /// </summary>
        private int equip_slot_uid_;
        private int equip_slot_index_;
        /// <summary>
        /// Zero until a gem slot exists; the first read of gemEquipSlot creates one and stores its
        /// UID here, so the UID is saved from then on.
        /// </summary>
        private int gem_equip_slot_uid_;
        private int enhance_level_;
        /// <summary>
        /// Experience summed over all levels; the current level row is found by looking this value
        /// up, not from a stored level number.
        /// </summary>
        private int absolute_exp_;
        /// <summary>
        /// Starts at 1, so a new item, or a load without property_level, begins at property level
        /// 1, while limit-break level starts at 0.
        /// </summary>
        private int property_level_ = 1;
        private float property_bonus_prob_;
        private int limitbreak_level_;
        private float limitbreak_bonus_prob_;
        private GemItemEquipSlot gem_equip_slot_;
        /// <summary>
        /// Cached table rows. Each getter below refreshes its cache when the row's ID or level
        /// stops matching the item, so changing itemID or a level field needs no explicit
        /// invalidation.
        /// </summary>
        private ItemLevelTableData level_table_data_;
        private ItemSubAbilityTableData sub_ability_table_data_;
        private ItemEnhanceLevelTableData enhance_level_table_data_;
        private ItemPropertyLevelTableData property_level_table_data_;
        private ItemLimitbreakLevelTableData limitbreak_level_table_data_;
        /// <summary>
        /// The list keeps generation order for index access and the dictionary gives lookup by
        /// type; every writer fills both together with one entry per ability type.
        /// </summary>
        private List<AbilityData> sub_ability_data_list_ = new List<AbilityData>();
        private Dictionary<AbilityType, AbilityData> sub_ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();
        /// <summary>
        /// Scratch instance reused by every GetNext*Item call, so each call overwrites the object
        /// the previous call returned; CloneItem gives an independent copy instead.
        /// </summary>
        private EquipmentItemInfoImpl copy_item_;

        /// <summary>
        /// Raised by each mutator after its change, just before onChangeBattlePower.
        /// </summary>
        public event OnSmelt onSmelt;

        /// <summary>
        /// Raised after every onSmelt, and also when the gem slot this item holds reports a battle
        /// power change.
        /// </summary>
        public event OnChangeBattlePower onChangeBattlePower;

        public int equipSlotUID
        {
            get
            {
                return this.equip_slot_uid_;
            }
            set
            {
                this.equip_slot_uid_ = value;
            }
        }

        public int equipSlotIndex
        {
            get
            {
                return this.equip_slot_index_;
            }
            set
            {
                this.equip_slot_index_ = value;
            }
        }

        public override bool isEquiped
        {
            get
            {
                return (0 != this.equip_slot_uid_);
            }
        }

        public int gemEquipSlotUID
        {
            get
            {
                return this.gem_equip_slot_uid_;
            }
            set
            {
                this.gem_equip_slot_uid_ = value;
            }
        }

        public int absoluteExp
        {
            get
            {
                return this.absolute_exp_;
            }
        }

        public int relativeExp
        {
            get
            {
                // Experience gained inside the current level: absolute experience minus the level
                // row's starting value.
                return (this.absolute_exp_ - this.levelTableData.absoluteMinExp);
            }
        }

        public float relativeExpRate
        {
            get
            {
                // Returns 1 (a full bar) at max level or when the row spans no experience, which
                // also avoids dividing by zero. Example: absoluteMinExp 100, row relativeExp 50
                // and absolute exp 125 give 25 / 50 = 0.5.
                if ((this.levelTableData.relativeExp == 0) || this.isMaxLevel)
                {
                    return 1f;
                }
                float currentExp = this.relativeExp;
                float totalExp = this.levelTableData.relativeExp;
                return (currentExp / totalExp);
            }
        }

        public override int enhanceLevel
        {
            get
            {
                return this.enhance_level_;
            }
        }

        public int maxEnhanceLevel
        {
            get
            {
                return this.equipmentItemTableData.maxEnhanceLevel;
            }
        }

        public bool isMaxEnhanceLevel
        {
            get
            {
                // Uses <= so that a stored value above the table maximum still counts as maxed.
                return (this.maxEnhanceLevel <= this.enhanceLevel);
            }
        }

        public override int level
        {
            get
            {
                // Level comes from the row chosen by experience, which levelTableData clamps to
                // maxLevel.
                return this.levelTableData.level;
            }
        }

        public int maxLevel
        {
            get
            {
                // Once a limit-break row exists, its increaseMaxLevel replaces the table's
                // maxLevel as the level cap; without a row the base cap applies.
                if (this.limitbreakLevelTableData != null)
                {
                    return this.limitbreakLevelTableData.increaseMaxLevel;
                }
                return this.equipmentItemTableData.maxLevel;
            }
        }

        public override bool isMaxLevel
        {
            get
            {
                return (this.maxLevel <= this.level);
            }
        }

        public override int grade
        {
            get
            {
                return this.equipmentItemTableData.grade;
            }
        }

        public override int rarity
        {
            get
            {
                return this.equipmentItemTableData.rarity;
            }
        }

        public int propertyLevel
        {
            get
            {
                return this.property_level_;
            }
            set
            {
                this.property_level_ = value;
            }
        }

        public float propertyBonusProb
        {
            get
            {
                return this.property_bonus_prob_;
            }
            set
            {
                this.property_bonus_prob_ = value;
            }
        }

        public bool hasProperty
        {
            get
            {
                // A property level table ID of 0 means the item has no property; GetAbilityValue
                // then adds nothing for property.
                return (0 != this.equipmentItemTableData.propertyLevelDataID);
            }
        }

        public int limitbreakLevel
        {
            get
            {
                return this.limitbreak_level_;
            }
            set
            {
                this.limitbreak_level_ = value;
            }
        }

        public float limitbreakBonusProb
        {
            get
            {
                return this.limitbreak_bonus_prob_;
            }
            set
            {
                this.limitbreak_bonus_prob_ = value;
            }
        }

        public bool isLimitbreakable
        {
            get
            {
                // Limit-break needs the item at its current level cap. With a current limit-break
                // row, that row must not be its last; with none, a first row must exist in this
                // item's limit-break table.
                return (this.isMaxLevel && ((this.limitbreakLevelTableData != null) ? !this.limitbreakLevelTableData.isMaxLevel : (null != this.nextLimitbreakLevelTableData)));
            }
        }

        public int setAbilityID
        {
            get
            {
                return this.equipmentItemTableData.setAbilityDataID;
            }
        }

        public bool isSetItem
        {
            get
            {
                // A set ability ID of 0 marks an item outside any set.
                return (0 != this.equipmentItemTableData.setAbilityDataID);
            }
        }

        public string equipmentName
        {
            get
            {
                // The string table key is KEY_PARTS_ followed by the equipment type's enum name in
                // upper case.
                return StringTable.Get(string.Format("KEY_PARTS_{0}", this.equipmentItemType.ToString().ToUpper()));
            }
        }

        public int materialGainExp
        {
            get
            {
                // These come from the current level row, so they change as the item levels.
                return this.levelTableData.materialGainExp;
            }
        }

        public CurrencyType materialUsePriceType
        {
            get
            {
                return this.levelTableData.materialUsePriceType;
            }
        }

        public int materialUsePrice
        {
            get
            {
                return this.levelTableData.materialUsePrice;
            }
        }

        public EquipmentItemType equipmentItemType
        {
            get
            {
                return this.equipmentItemTableData.equipmentType;
            }
        }

        public EquipmentItemTableData equipmentItemTableData
        {
            get
            {
                // Returns null when itemID names a non-equipment row, and the members reading it
                // then fail on dereference.
                return (this.itemTableData as EquipmentItemTableData);
            }
        }

        public GemItemEquipSlot gemEquipSlot
        {
            get
            {
                // Resolved lazily. With UID 0 the manager creates a new slot bound to this item's
                // uniqueID and slot table ID, and the new UID is kept; otherwise the existing slot
                // is fetched by UID.
                if (this.gem_equip_slot_ == null)
                {
                    if (this.gem_equip_slot_uid_ == 0)
                    {
                        this.gem_equip_slot_ = AccountInfo<ItemInfoManager>.instance.CreateGemItemEquipSlot(base.uniqueID, this.equipmentItemTableData.slotDataID);
                        this.gem_equip_slot_uid_ = this.gem_equip_slot_.uniqueID;
                    }
                    else
                    {
                        this.gem_equip_slot_ = AccountInfo<ItemInfoManager>.instance.GetGemItemEquipSlotByUID(this.gem_equip_slot_uid_);
                    }
                }
                // Grade is pushed onto the slot on every read, so after Elevation or Combine
                // changes itemID the slot picks up the new grade the next time it is accessed.
                this.gem_equip_slot_.grade = this.grade;
                return this.gem_equip_slot_;
            }
        }

        public ItemLevelTableData levelTableData
        {
            get
            {
                // The cached row is reused only while it belongs to the item's current level table
                // and its experience range contains absolute_exp_. Elevation, Combine and ExpUp
                // can break either condition and force a new lookup.
                if (((this.level_table_data_ == null) || (this.level_table_data_.id != this.equipmentItemTableData.levelDataID)) || !this.level_table_data_.ContainExp(this.absolute_exp_))
                {
                    ItemLevelTableData itemLevelTableDataByIDAndExp = GameTable<ItemLevelTableDataManager>.instance.GetItemLevelTableDataByIDAndExp(this.equipmentItemTableData.levelDataID, this.absolute_exp_);
                    // Experience can run past the cap, so a row above maxLevel is swapped for the
                    // row at maxLevel. Example: with cap 10 and experience reaching the level 12
                    // row, the result is the level 10 row.
                    if (this.maxLevel < itemLevelTableDataByIDAndExp.level)
                    {
                        itemLevelTableDataByIDAndExp = GameTable<ItemLevelTableDataManager>.instance.GetItemLevelTableDataByIDAndLevel(this.equipmentItemTableData.levelDataID, this.maxLevel);
                    }
                    this.level_table_data_ = itemLevelTableDataByIDAndExp;
                }
                return this.level_table_data_;
            }
        }

        public ItemSubAbilityTableData subAbilityTableData
        {
            get
            {
                // Keyed only by table ID, because sub-ability rows do not depend on any level
                // field.
                if ((this.sub_ability_table_data_ == null) || (this.sub_ability_table_data_.id != this.equipmentItemTableData.subAbilityDataID))
                {
                    this.sub_ability_table_data_ = GameTable<ItemSubAbilityTableDataManager>.instance.GetItemSubAbilityTableDataByID(this.equipmentItemTableData.subAbilityDataID);
                }
                return this.sub_ability_table_data_;
            }
        }

        public ItemEnhanceLevelTableData enhanceLevelTableData
        {
            get
            {
                // Refreshed when the enhance table ID or enhance_level_ changes, so EnhanceLevelUp
                // and EnhanceLevelDown need only write the field.
                if (((this.enhance_level_table_data_ == null) || (this.enhance_level_table_data_.id != this.equipmentItemTableData.enhanceLevelDataID)) || (this.enhance_level_table_data_.enhanceLevel != this.enhance_level_))
                {
                    this.enhance_level_table_data_ = GameTable<ItemEnhanceLevelTableDataManager>.instance.GetItemEnhanceLevelTableDataByIDAndLevel(this.equipmentItemTableData.enhanceLevelDataID, this.enhance_level_);
                }
                return this.enhance_level_table_data_;
            }
        }

        public ItemEnhanceLevelTableData nextEnhanceLevelTableData
        {
            get
            {
                // Not cached: each read asks the table for the row after the current enhance
                // level.
                return GameTable<ItemEnhanceLevelTableDataManager>.instance.GetNextItemEnhanceLevelTableData(this.enhanceLevelTableData.id, this.enhanceLevelTableData.enhanceLevel);
            }
        }

        public ItemPropertyLevelTableData propertyLevelTableData
        {
            get
            {
                if (((this.property_level_table_data_ == null) || (this.property_level_table_data_.id != this.equipmentItemTableData.propertyLevelDataID)) || (this.property_level_table_data_.propertyLevel != this.property_level_))
                {
                    this.property_level_table_data_ = GameTable<ItemPropertyLevelTableDataManager>.instance.GetItemPropertyLevelTableDataByIDAndLevel(this.equipmentItemTableData.propertyLevelDataID, this.property_level_);
                }
                return this.property_level_table_data_;
            }
        }

        public ItemPropertyLevelTableData nextPropertyLevelTableData
        {
            get
            {
                // When the current property level has no row, the table's first row is treated as
                // the next one.
                if (this.propertyLevelTableData == null)
                {
                    return GameTable<ItemPropertyLevelTableDataManager>.instance.GetFirstPropertyLevelTableDataByID(this.equipmentItemTableData.propertyLevelDataID);
                }
                return GameTable<ItemPropertyLevelTableDataManager>.instance.GetNextItemPropertyLevelTableDataByIDAndLevel(this.propertyLevelTableData.id, this.propertyLevelTableData.propertyLevel);
            }
        }

        public ItemLimitbreakLevelTableData limitbreakLevelTableData
        {
            get
            {
                // Refreshed when the limit-break table ID or limitbreak_level_ changes. It can be
                // null, which maxLevel and isLimitbreakable handle.
                if (((this.limitbreak_level_table_data_ == null) || (this.limitbreak_level_table_data_.id != this.equipmentItemTableData.limitbreakLevelDataID)) || (this.limitbreak_level_table_data_.limitbreakLevel != this.limitbreak_level_))
                {
                    this.limitbreak_level_table_data_ = GameTable<ItemLimitbreakLevelTableDataManager>.instance.GetItemLimitbreakLevelTableDataByIDAndLevel(this.equipmentItemTableData.limitbreakLevelDataID, this.limitbreak_level_);
                }
                return this.limitbreak_level_table_data_;
            }
        }

        public ItemLimitbreakLevelTableData nextLimitbreakLevelTableData
        {
            get
            {
                // With no row at the current limit-break level, the first row counts as the next
                // one; isLimitbreakable relies on this to allow a first limit-break.
                if (this.limitbreakLevelTableData == null)
                {
                    return GameTable<ItemLimitbreakLevelTableDataManager>.instance.GetFirstLimitbreakTableDataByID(this.equipmentItemTableData.limitbreakLevelDataID);
                }
                return GameTable<ItemLimitbreakLevelTableDataManager>.instance.GetNextItemLimitbreakLevelTableDataByIDAndLevel(this.limitbreakLevelTableData.id, this.limitbreakLevelTableData.limitbreakLevel);
            }
        }

        public override void Init()
        {
            base.Init();
            // Init and UnInit must be paired, because the manager keeps calling this item's
            // handler until UnInit removes it. Removing a new delegate for the same method and
            // instance matches the one that was added.
            AccountInfo<ItemInfoManager>.instance.onChangeBattlePowerOfGemEquipSlot += new ItemInfoManagerImpl.OnChangeBattlePowerOfGemEquipSlot(this.OnChangeBattlePowerOfGemItemReceive);
        }

        public override void UnInit()
        {
            base.UnInit();
            AccountInfo<ItemInfoManager>.instance.onChangeBattlePowerOfGemEquipSlot -= new ItemInfoManagerImpl.OnChangeBattlePowerOfGemEquipSlot(this.OnChangeBattlePowerOfGemItemReceive);
        }

        public void EnhanceLevelDown()
        {
            // Lowers by the current enhance row's downLevel and floors at 0; example: level 3 with
            // downLevel 5 gives 0. The row is read before the field changes, so the drop belongs
            // to the old level.
            this.enhance_level_ = Mathf.Max(0, this.enhance_level_ - this.enhanceLevelTableData.downLevel);
            if (this.onSmelt != null)
            {
                this.onSmelt(this);
            }
            if (this.onChangeBattlePower != null)
            {
                this.onChangeBattlePower(this);
            }
        }

        public void EnhanceLevelUp(int level)
        {
            // Caps at the table maximum; example: level 8 plus 5 with a maximum of 10 gives 10.
            // The events fire even when the level was already at the cap.
            this.enhance_level_ = Mathf.Min(this.enhance_level_ + level, this.equipmentItemTableData.maxEnhanceLevel);
            if (this.onSmelt != null)
            {
                this.onSmelt(this);
            }
            if (this.onChangeBattlePower != null)
            {
                this.onChangeBattlePower(this);
            }
        }

        public void Elevation()
        {
            // When the row is not elevationable, nothing changes and no event fires.
            if (this.equipmentItemTableData.isElevationable)
            {
                // Resets experience and switches itemID to the elevation target, so any cached row
                // whose table ID differs on the new row is looked up again on next access.
                this.absolute_exp_ = 0;
                base.itemID = this.equipmentItemTableData.elevationItemID;
                // Passes the current ability types as the fix list. This runs after the itemID
                // change so that subAbilityTableData reads the new item's table.
                this.GenerateSubAbility(this.sub_ability_data_list_.ConvertAll<AbilityType>(v => v.abilityType));
                if (this.onSmelt != null)
                {
                    this.onSmelt(this);
                }
                if (this.onChangeBattlePower != null)
                {
                    this.onChangeBattlePower(this);
                }
            }
        }

        public void Combine()
        {
            if (this.equipmentItemTableData.isCombinable)
            {
                // Draws a random reward list and uses only the first reward's item ID. A null or
                // empty draw leaves the item unchanged and raises no event.
                List<RewardTableData> rewardList = GameTable<RewardTableDataManager>.instance.GetRewardTableDataListByRandom(this.equipmentItemTableData.combineRewardDataID);
                if ((rewardList == null) || (0 >= rewardList.Count))
                {
                    return;
                }
                this.absolute_exp_ = 0;
                base.itemID = rewardList[0].rewardData.itemID;
                // Unlike Elevation, no fix list is passed.
                this.GenerateSubAbility(null);
                if (this.onSmelt != null)
                {
                    this.onSmelt(this);
                }
                if (this.onChangeBattlePower != null)
                {
                    this.onChangeBattlePower(this);
                }
            }
        }

        public void ExpUp(int exp)
        {
            int absoluteExp = this.absolute_exp_;
            // Example: at the cap with absolute exp 500, equal to that row's absoluteMinExp,
            // ExpUp(20) makes it 520. isMaxLevel is still true, so the value goes back to 500,
            // which matches the old value, and no event fires.
            this.absolute_exp_ += exp;
            // Checked after adding, so the experience that reaches the cap is cut back to the
            // start of the cap row, leaving relativeExpRate at 1.
            if (this.isMaxLevel)
            {
                this.absolute_exp_ = this.levelTableData.absoluteMinExp;
            }
            if (absoluteExp != this.absolute_exp_)
            {
                if (this.onSmelt != null)
                {
                    this.onSmelt(this);
                }
                if (this.onChangeBattlePower != null)
                {
                    this.onChangeBattlePower(this);
                }
            }
        }

        public double GetAbilityValue(AbilityType ability_type)
        {
            // Sum of five parts: the level row base, base times the enhance row's increaseAbility,
            // gem slot, sub-ability and, only when hasProperty, the property row. Example: base
            // 100, increaseAbility 0.2, gem 15, sub 5 and no property give 100 + 20 + 15 + 5 =
            // 140.
            double abilityDataByAbilityType = (double) this.levelTableData.GetAbilityDataByAbilityType(ability_type);
            double num2 = abilityDataByAbilityType * this.enhanceLevelTableData.increaseAbility;
            // Reading gemEquipSlot creates a gem slot through the manager if this item has none
            // yet.
            double num3 = (double) this.gemEquipSlot.GetAbilityDataByAbilitytype(ability_type);
            double d = (double) this.GetSubAbilityDataByAbilityType(ability_type);
            double num5 = !this.hasProperty ? 0.0 : this.propertyLevelTableData.GetAbilityDataByAbilityType(ability_type);
            return (((abilityDataByAbilityType + num2) + num3) + d + num5);
        }

        public double GetBattlePower()
        {
            double num = 0.0;
            // Casts each integer from 0 up to, but not including, 0x27 to AbilityType and sums the
            // battle power of an AbilityData built from that type's total.
            for (int i = 0; i < 0x27; i++)
            {
                AbilityType type = (AbilityType) i;
                AbilityData data = new AbilityData(type, this.GetAbilityValue(type));
                num += data.GetBattlePower();
            }
            return num;
        }

        public int GetCountOfMainAbilityData()
        {
            return this.levelTableData.GetCountOfAbilityData();
        }

        public AbilityData GetMainAbilityDataByAbilityType(AbilityType ability_type)
        {
            // Main abilities leave out the gem, sub-ability and property parts: the level row
            // value plus its enhance scaling.
            AbilityData a = this.levelTableData.GetAbilityDataByAbilityType(ability_type);
            AbilityData data = a * this.enhanceLevelTableData.increaseAbility;
            return (a + data);
        }

        public AbilityData GetMainAbilityDataByIndex(int index)
        {
            AbilityData abilityDataByIndex = this.levelTableData.GetAbilityDataByIndex(index);
            AbilityData data = abilityDataByIndex * this.enhanceLevelTableData.increaseAbility;
            return (abilityDataByIndex + data);
        }

        public EquipmentItemInfo GetNextCombineItem()
        {
            if (this.copy_item_ == null)
            {
                this.copy_item_ = new EquipmentItemInfoImpl();
            }
            this.copy_item_.Copy(this);
            // Combine is random, so repeated calls can preview different results; the real item is
            // never changed.
            this.copy_item_.Combine();
            return this.copy_item_;
        }

        public EquipmentItemInfo GetNextEnhanceItem(int level)
        {
            if (this.copy_item_ == null)
            {
                this.copy_item_ = new EquipmentItemInfoImpl();
            }
            // Copy resets uniqueID to 0, and the same instance is returned on every call.
            this.copy_item_.Copy(this);
            this.copy_item_.EnhanceLevelUp(level);
            return this.copy_item_;
        }

        public EquipmentItemInfo GetNextElevationItem()
        {
            if (this.copy_item_ == null)
            {
                this.copy_item_ = new EquipmentItemInfoImpl();
            }
            this.copy_item_.Copy(this);
            this.copy_item_.Elevation();
            return this.copy_item_;
        }

        public EquipmentItemInfo GetNextLevelItem(int exp)
        {
            if (this.copy_item_ == null)
            {
                this.copy_item_ = new EquipmentItemInfoImpl();
            }
            this.copy_item_.Copy(this);
            // Previews the level a given experience gain would reach, with the same cap clamping
            // as ExpUp.
            this.copy_item_.ExpUp(exp);
            return this.copy_item_;
        }

        public EquipmentItemInfo GetNextLimitbreakItem()
        {
            if (this.copy_item_ == null)
            {
                this.copy_item_ = new EquipmentItemInfoImpl();
            }
            this.copy_item_.Copy(this);
            this.copy_item_.LimitbreakLevelUp();
            return this.copy_item_;
        }

        public EquipmentItemInfo GetNextProprtyItem()
        {
            if (this.copy_item_ == null)
            {
                this.copy_item_ = new EquipmentItemInfoImpl();
            }
            this.copy_item_.Copy(this);
            this.copy_item_.PropertyLevelUp();
            return this.copy_item_;
        }

        public EquipmentItemInfo CloneItem()
        {
            // A fresh instance, unlike the GetNext*Item previews, but with uniqueID 0 and the same
            // gem slot object as the source.
            EquipmentItemInfoImpl clone = new EquipmentItemInfoImpl();
            clone.Copy(this);
            return clone;
        }

        public AbilityData GetSubAbilityDataByAbilityType(AbilityType ability_type)
        {
            AbilityData empty = AbilityData.Empty;
            // TryGetValue overwrites the out value on a miss, so Empty is returned explicitly for
            // a missing type.
            if (this.sub_ability_data_dict_.TryGetValue(ability_type, out empty))
            {
                return empty;
            }
            return AbilityData.Empty;
        }

        public AbilityData GetSubAbilityDataByIndex(int index)
        {
            // An index past the end returns AbilityData.Empty, while a negative index still throws
            // from the list indexer.
            if (index < this.sub_ability_data_list_.Count)
            {
                return this.sub_ability_data_list_[index];
            }
            return AbilityData.Empty;
        }

        public int GetCountOfSubAbilityData()
        {
            return this.sub_ability_data_list_.Count;
        }

        public void PropertyLevelUp()
        {
            // Moves to the next property row's level, capped by the table maximum; example: level
            // 2, next row level 3 and maximum 5 give 3.
            int maxLevel = GameTable<ItemPropertyLevelTableDataManager>.instance.GetMaxLevel(this.equipmentItemTableData.propertyLevelDataID);
            this.property_level_ = Mathf.Min(this.nextPropertyLevelTableData.propertyLevel, maxLevel);
            if (this.onSmelt != null)
            {
                this.onSmelt(this);
            }
            if (this.onChangeBattlePower != null)
            {
                this.onChangeBattlePower(this);
            }
        }

        public void GenerateSubAbility(List<AbilityType> fix_list)
        {
            // Both collections are cleared first, so a missing sub-ability row leaves the item
            // with no sub-abilities.
            this.sub_ability_data_dict_.Clear();
            this.sub_ability_data_list_.Clear();
            if (this.subAbilityTableData != null)
            {
                foreach (AbilityData data in this.subAbilityTableData.GetAbilityDataByRandom(fix_list))
                {
                    // Dictionary.Add throws on a repeated ability type, so the random draw must
                    // return distinct types.
                    this.sub_ability_data_dict_.Add(data.abilityType, data);
                    this.sub_ability_data_list_.Add(data);
                }
            }
        }

        public bool IsUsableCombineMaterial(EquipmentItemInfo info)
        {
            if (info == null)
            {
                return false;
            }
            // A combine material must be non-null, at its own level cap, of the same grade and of
            // the same inventory type as this item.
            if (!info.isMaxLevel)
            {
                return false;
            }
            if (this.equipmentItemTableData.grade != info.grade)
            {
                return false;
            }
            return (this.equipmentItemTableData.itemInventoryType == info.itemInventoryType);
        }

        public bool IsUsableElevationMaterial(int item_id)
        {
            // A null lookup gives false; otherwise the material's combinable type must equal this
            // row's elevation material type.
            CombinableItemTableData itemTableDataByID = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID<CombinableItemTableData>(item_id);
            if (itemTableDataByID == null)
            {
                return false;
            }
            return (this.equipmentItemTableData.elevationMaterialType == itemTableDataByID.combinableType);
        }

        public bool IsUsableEnhaceMaterial(int item_id)
        {
            // Same check as elevation, against the row's enhance material type.
            CombinableItemTableData itemTableDataByID = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID<CombinableItemTableData>(item_id);
            if (itemTableDataByID == null)
            {
                return false;
            }
            return (this.equipmentItemTableData.enhanceMaterialType == itemTableDataByID.combinableType);
        }

        public bool IsUsableEnhanceProtectMaterial(int item_id)
        {
            CombinableItemTableData itemTableDataByID = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID<CombinableItemTableData>(item_id);
            if (itemTableDataByID == null)
            {
                return false;
            }
            // Any Enhance_Protect combinable qualifies, whatever this item's own table says.
            return (CombinableItemType.Enhance_Protect == itemTableDataByID.combinableType);
        }

        public bool IsUsableExpMaterial(int item_id)
        {
            ItemTableData itemTableDataByID = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
            if (itemTableDataByID == null)
            {
                return false;
            }
            // Any item whose table row shares this item's inventory type can supply experience.
            return (base.itemInventoryType == itemTableDataByID.itemInventoryType);
        }

        public bool IsUsableLimitbreakMaterial(ItemInfo info)
        {
            if (info == null)
            {
                return false;
            }
            ItemType itemType = info.itemType;
            switch (itemType)
            {
                case ItemType.Equipment:
                {
                    // An equipment material must itself be limit-breakable, which includes being
                    // at its own level cap.
                    EquipmentItemInfo info2 = info as EquipmentItemInfo;
                    return info2.isLimitbreakable;
                }
                case ItemType.Combinable:
                    return (CombinableItemType.Limitbreak == (info as CombinableItemInfo).combinableItemType);
            }
            return false;
        }

        public bool IsUsablePropertyLevelMaterial(ItemInfo info)
        {
            if (info == null)
            {
                return false;
            }
            ItemType itemType = info.itemType;
            switch (itemType)
            {
                case ItemType.Equipment:
                {
                    EquipmentItemInfo info2 = info as EquipmentItemInfo;
                    // The equipment must have a property from the same property level table as
                    // this item.
                    return (info2.hasProperty && (info2.equipmentItemTableData.propertyLevelDataID == this.equipmentItemTableData.propertyLevelDataID));
                }
                case ItemType.Combinable:
                    return (CombinableItemType.Property == (info as CombinableItemInfo).combinableItemType);
            }
            return false;
        }

        public void LimitbreakLevelUp()
        {
            int maxLevel = GameTable<ItemLimitbreakLevelTableDataManager>.instance.GetMaxLevel(this.equipmentItemTableData.limitbreakLevelDataID);
            // Example: limit-break level 1, next row level 2 and table maximum 3 give 2; maxLevel
            // then takes the new row's increaseMaxLevel.
            this.limitbreak_level_ = Mathf.Min(this.nextLimitbreakLevelTableData.limitbreakLevel, maxLevel);
            if (this.onSmelt != null)
            {
                this.onSmelt(this);
            }
            if (this.onChangeBattlePower != null)
            {
                this.onChangeBattlePower(this);
            }
        }

        private void OnChangeBattlePowerOfGemItemReceive(GemItemEquipSlot slot)
        {
            // The manager event fires for any gem slot, and only a change to the slot this item
            // already holds is relayed. If gemEquipSlot was never read, the field is null and
            // nothing is forwarded.
            if (((this.gem_equip_slot_ != null) && (this.gem_equip_slot_.uniqueID == slot.uniqueID)) && (this.onChangeBattlePower != null))
            {
                this.onChangeBattlePower(this);
            }
        }

        private void Copy(EquipmentItemInfoImpl item)
        {
            // uniqueID is zeroed so the copy never takes the source's identity; itemID is copied,
            // so the copy's cached rows are refreshed on demand.
            base.uniqueID = 0;
            base.itemID = item.itemID;
            this.equip_slot_uid_ = item.equip_slot_uid_;
            this.equip_slot_index_ = item.equip_slot_index_;
            this.gem_equip_slot_uid_ = item.gem_equip_slot_uid_;
            this.enhance_level_ = item.enhance_level_;
            this.absolute_exp_ = item.absolute_exp_;
            this.property_level_ = item.property_level_;
            this.property_bonus_prob_ = item.property_bonus_prob_;
            this.limitbreak_level_ = item.limitbreak_level_;
            this.limitbreak_bonus_prob_ = item.limitbreak_bonus_prob_;
            // The gem slot object is shared with the source, so reading the copy's gemEquipSlot
            // also rewrites the grade on the source's slot.
            this.gem_equip_slot_ = item.gem_equip_slot_;
            this.sub_ability_data_list_.Clear();
            this.sub_ability_data_dict_.Clear();
            // Entries go into this instance's own list and dictionary, so GenerateSubAbility on a
            // copy leaves the source's sub-abilities unchanged.
            foreach (AbilityData data in item.sub_ability_data_list_)
            {
                this.sub_ability_data_list_.Add(data);
                this.sub_ability_data_dict_.Add(data.abilityType, data);
            }
        }

        public override LitJson.JsonData SaveToJsonData()
        {
            LitJson.JsonData data = base.SaveToJsonData();
            data["equip_slot_uid"] = this.equip_slot_uid_;
            data["equip_slot_index"] = this.equip_slot_index_;
            data["gem_equip_slot_uid"] = this.gem_equip_slot_uid_;
            data["enhance_level"] = this.enhance_level_;
            data["absolute_exp"] = this.absolute_exp_;
            data["property_level"] = this.property_level_;
            // Floats are written with ToString and read back by LoadFromJsonData through a string
            // cast, so saved data must keep them as strings.
            data["property_bonus_prob"] = this.property_bonus_prob_.ToString();
            data["limitbreak_level"] = this.limitbreak_level_;
            data["limitbreak_bonus_prob"] = this.limitbreak_bonus_prob_.ToString();
            // An empty list is written as null. On load, the sub-ability lists are then left as
            // they were.
            data["sub_ability_data_list"] = null;
            if (0 < this.sub_ability_data_list_.Count)
            {
                LitJson.JsonData data2 = new LitJson.JsonData();
                foreach (AbilityData data3 in this.sub_ability_data_list_)
                {
                    data2.Add(data3.SaveToJsonData());
                }
                data["sub_ability_data_list"] = data2;
            }
            return data;
        }

        public override bool LoadFromJsonData(LitJson.JsonData jdata)
        {
            // A field whose JSON value is null keeps its current value.
            if (!base.LoadFromJsonData(jdata))
            {
                return false;
            }
            if (jdata["equip_slot_uid"] != null)
            {
                this.equip_slot_uid_ = (int) jdata["equip_slot_uid"];
            }
            if (jdata["equip_slot_index"] != null)
            {
                this.equip_slot_index_ = (int) jdata["equip_slot_index"];
            }
            if (jdata["gem_equip_slot_uid"] != null)
            {
                this.gem_equip_slot_uid_ = (int) jdata["gem_equip_slot_uid"];
            }
            if (jdata["enhance_level"] != null)
            {
                this.enhance_level_ = (int) jdata["enhance_level"];
            }
            if (jdata["absolute_exp"] != null)
            {
                this.absolute_exp_ = (int) jdata["absolute_exp"];
            }
            if (jdata["property_level"] != null)
            {
                this.property_level_ = (int) jdata["property_level"];
            }
            if (jdata["property_bonus_prob"] != null)
            {
                this.property_bonus_prob_ = ((string) jdata["property_bonus_prob"]).ToFloat();
            }
            if (jdata["limitbreak_level"] != null)
            {
                this.limitbreak_level_ = (int) jdata["limitbreak_level"];
            }
            if (jdata["limitbreak_bonus_prob"] != null)
            {
                this.limitbreak_bonus_prob_ = ((string) jdata["limitbreak_bonus_prob"]).ToFloat();
            }
            // Each entry is appended to both collections, and the saved list must not repeat an
            // ability type because Dictionary.Add throws on a duplicate key.
            LitJson.JsonData data = jdata.ContainsKey("sub_ability_data_list") ? jdata["sub_ability_data_list"] : null;
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    AbilityData item = new AbilityData();
                    item.LoadFromJsonData(data[i]);
                    this.sub_ability_data_dict_.Add(item.abilityType, item);
                    this.sub_ability_data_list_.Add(item);
                }
            }
            return true;
        }

        /// <summary>
        /// Both event delegates take the item as ItemInfo, and this class always passes itself.
        /// </summary>
        public delegate void OnChangeBattlePower(ItemInfo info);

        public delegate void OnSmelt(ItemInfo info);
    }
}
