/*
 * Turns game-state events from the account managers into quest progress by calling AchieveQuest on
 * the quest manager. Each call passes a quest type, a key value such as an item ID, grade, level
 * or stage ID, and sometimes a count. Init attaches one handler per event on the singleton
 * managers, and UnInit detaches the same handlers, skipping any manager whose IsInvalid is true.
 * The handlers keep no state of their own: each reads the event arguments, picks the quest types
 * to report and the key to send, then returns. With C# events, each Init call adds another
 * subscription, so every Init should be matched by one UnInit or events will be counted more than
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Stateless adapter between the game-system events and the quest manager; all progress logic
    /// lives in AchieveQuest, and this class only chooses the quest type, key and count for each
    /// event.
    /// </summary>
    public class QuestEventReceiverImpl : QuestEventReceiver
    {
        public QuestEventReceiverImpl() : base()
        {
        }

        #region overrride
        /// <summary>
        /// Subscribes every handler below. Unlike UnInit, it reads each manager's instance without
        /// an IsInvalid check, so all the managers it touches must already exist when it runs.
        /// </summary>
        public void Init()
        {
            Utility.MonoSingleton<AccountInfoManager>.instance.onChangedDaily += OnChangedLastLoginDay;

            AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp += OnAvatarLevelUpReceive;

            AccountInfo<CurrencyInfoManager>.instance.onConsume += OnConsumeCurrency;
            AccountInfo<CurrencyInfoManager>.instance.onSupply += OnSupplyCurrency;

            AccountInfo<ItemInfoManager>.instance.onCreateItem += OnCreateItemReceive;
            AccountInfo<ItemInfoManager>.instance.onCreateOtherItem += OnCreateOtherItem;
            AccountInfo<ItemInfoManager>.instance.onSupplyBinder += OnSupplyBinderReceive;

            // Upgrade events (exp, level, enhance, sub ability, elevation, combine, property,
            // limit break) are raised by the item manager's smelter object, not by the item
            // manager itself.
            AccountInfo<ItemInfoManager>.instance.smelter.onExpUp += onExpUpReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onLevelUp += OnLevelUpReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onTryEnhanceUp += OnTryEnhanceUpReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onSuccessEnhanceUp += OnSuccessEnhanceUpReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onFailEnhanceUp += OnFailEnhanceUpReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onChangeSubAbility += OnChangeSubAbilityReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onElevation += OnElevationReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onCombine += OnCombineReceive;
            AccountInfo<ItemInfoManager>.instance.smelter.onTryPropertyUp += OnTryPropertyUp;
            AccountInfo<ItemInfoManager>.instance.smelter.onSuccessPropertyUp += OnSuccessPropertyUp;
            AccountInfo<ItemInfoManager>.instance.smelter.onFailPropertyUp += OnFailPropertyUp;
            AccountInfo<ItemInfoManager>.instance.smelter.onLimitbreakLevelUp += OnLimitbreakLevelUpReceive;

            // One OnClearStageReceive handler serves all four dungeon groups and tells them apart
            // by the dungeon's type. Only the elite and infinity groups have sweep events
            // attached.
            AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.onClearStage += OnClearStageReceive;
            AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.onClearStage += OnClearStageReceive;
            AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onClearStage += OnClearStageReceive;
            AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onSweepClearDungeon += OnSweepClearEliteDungeonReceive;
            AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onClearStage += OnClearStageReceive;
            AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onSweepClearDungeon += OnSweepClearInfinityDungeonReceive;

            AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.onClearDungeon += OnClearDungeonReceive;
            AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.onClearDungeon += OnClearDungeonReceive;
            AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onClearDungeon += OnClearDungeonReceive;
            AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onClearDungeon += OnClearDungeonReceive;

			AccountInfo<ElixirInfoManager>.instance.onElixirLevelUpInSlot += OnElixirLevelUpInSlotReceive;
			AccountInfo<SkillInfoManager>.instance.onLevelUp += OnSkillLevelUpReceive;

			AccountInfo<ShopInfoManager>.instance.onBuyShopItemInGroup += OnBuyShopItemInGroupReceive;

			// Finishing a quest is itself reported as progress, keyed by the quest's group ID, so
			// quests can require clearing other quest groups.
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest += OnCompleteQuestReceive;

            Utility.MonoSingleton<AdvertisementManager>.instance.onSuccess += OnAdViewReceive;
        }

        /// <summary>
        /// Detaches exactly the handlers Init attached. Each manager is checked with IsInvalid
        /// first, so teardown can run after some managers are gone. Removing a handler that was
        /// never added is a no-op for C# delegates, so calling this without Init does nothing
        /// harmful.
        /// </summary>
        public void UnInit()
        {
            if (!Utility.MonoSingleton<AccountInfoManager>.IsInvalid)
            {
                Utility.MonoSingleton<AccountInfoManager>.instance.onChangedDaily -= OnChangedLastLoginDay;
            }

            if (!AccountInfo<AvatarInfoManager>.IsInvalid)
            {
                AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp -= OnAvatarLevelUpReceive;
            }

            if (!AccountInfo<CurrencyInfoManager>.IsInvalid)
            {
                AccountInfo<CurrencyInfoManager>.instance.onConsume -= OnConsumeCurrency;
                AccountInfo<CurrencyInfoManager>.instance.onSupply -= OnSupplyCurrency;
            }

            // A single IsInvalid check on the item manager guards both its own events and those of
            // its smelter.
            if (!AccountInfo<ItemInfoManager>.IsInvalid)
            {
                AccountInfo<ItemInfoManager>.instance.onCreateItem -= OnCreateItemReceive;
                AccountInfo<ItemInfoManager>.instance.onCreateOtherItem -= OnCreateOtherItem;
                AccountInfo<ItemInfoManager>.instance.onSupplyBinder -= OnSupplyBinderReceive;

                AccountInfo<ItemInfoManager>.instance.smelter.onExpUp -= onExpUpReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onLevelUp -= OnLevelUpReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onTryEnhanceUp -= OnTryEnhanceUpReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onSuccessEnhanceUp -= OnSuccessEnhanceUpReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onFailEnhanceUp -= OnFailEnhanceUpReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onChangeSubAbility -= OnChangeSubAbilityReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onElevation -= OnElevationReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onCombine -= OnCombineReceive;
                AccountInfo<ItemInfoManager>.instance.smelter.onTryPropertyUp -= OnTryPropertyUp;
                AccountInfo<ItemInfoManager>.instance.smelter.onSuccessPropertyUp -= OnSuccessPropertyUp;
                AccountInfo<ItemInfoManager>.instance.smelter.onFailPropertyUp -= OnFailPropertyUp;
                AccountInfo<ItemInfoManager>.instance.smelter.onLimitbreakLevelUp -= OnLimitbreakLevelUpReceive;
            }

            if (!AccountInfo<DungeonInfoManager>.IsInvalid)
            {
                AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.onClearStage -= OnClearStageReceive;
                AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.onClearStage -= OnClearStageReceive;
                AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onClearStage -= OnClearStageReceive;
                AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onClearStage -= OnClearStageReceive;
                AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onSweepClearDungeon -= OnSweepClearEliteDungeonReceive;
                AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onSweepClearDungeon -= OnSweepClearInfinityDungeonReceive;

                AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.onClearDungeon -= OnClearDungeonReceive;
                AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.onClearDungeon -= OnClearDungeonReceive;
                AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onClearDungeon -= OnClearDungeonReceive;
                AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onClearDungeon -= OnClearDungeonReceive;
            }

            if (!AccountInfo<ElixirInfoManager>.IsInvalid)
            {
				AccountInfo<ElixirInfoManager>.instance.onElixirLevelUpInSlot -= OnElixirLevelUpInSlotReceive;
			}

			if (!AccountInfo<SkillInfoManager>.IsInvalid)
			{
				AccountInfo<SkillInfoManager>.instance.onLevelUp -= OnSkillLevelUpReceive;
			}

			if (!AccountInfo<ShopInfoManager>.IsInvalid)
			{
				AccountInfo<ShopInfoManager>.instance.onBuyShopItemInGroup -= OnBuyShopItemInGroupReceive;
			}

			if (!AccountInfo<QuestInfoManager>.IsInvalid)
			{
				AccountInfo<QuestInfoManager>.instance.onCompleteQuest -= OnCompleteQuestReceive;
			}

            if (!Utility.MonoSingleton<AdvertisementManager>.IsInvalid)
            {
                Utility.MonoSingleton<AdvertisementManager>.instance.onSuccess -= OnAdViewReceive;
            }
        }
        #endregion

        #region event
        /// <summary>
        /// Keyless events pass 0 as the key. A day change counts as one daily login.
        /// </summary>
        private void OnChangedLastLoginDay()
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LoginDaily, 0);
        }

        /// <summary>
        /// Keyed by the avatar's new level, not by prev_level, so a quest can target a level that
        /// has been reached.
        /// </summary>
        private void OnAvatarLevelUpReceive(AvatarInfo info, int prev_level)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LevelUpAvatar, info.level);
        }

        public void OnConsumeCurrency(CurrencyInfo info, int count)
        {
           
        }

        /// <summary>
        /// Only gold supply advances a quest. The supplied amount becomes the count: receiving 500
        /// gold calls AchieveQuest(GainCoin, 0, 500). Other currency types are ignored.
        /// </summary>
        public void OnSupplyCurrency(CurrencyInfo info, int count)
        {
            if(CurrencyType.Gold == info.type)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainCoin, 0, count);
            }
        }

        /// <summary>
        /// Treats the whole list as one batch of the same item. The type, ID and grade are read
        /// from the first element only, and the list size is the count. For example, three new
        /// equipment items whose first entry has grade 2 give GainEquipmentItem with that itemID
        /// and count 3, plus GainGradeEquipmentItem(2, 3). The empty-list return keeps list[0] from
        /// being read on an empty list.
        /// </summary>
        private void OnCreateItemReceive(List<ItemInfo> list)
        {
            if(0 >= list.Count)
            {
                return;
            }
			
			var iter = list[0];
			switch(iter.itemType)
			{
				// Each equipment or gem batch is reported twice: once keyed by item ID and once
				// keyed by grade.
				case ItemType.Equipment:
					AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainEquipmentItem, iter.itemID, list.Count);
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainGradeEquipmentItem, iter.grade, list.Count);
							break;

				case ItemType.Gem:
					AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainGemItem, iter.itemID, list.Count);
					  AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainGradeGemItem, iter.grade, list.Count);
							break;

				// Combinable, consumable and other items add nothing here. Their quest progress
				// comes from OnSupplyBinderReceive and OnCreateOtherItem.
				case ItemType.Combinable:
							break;

				case ItemType.Consumable:
							break;

				case ItemType.Other:
					break;
			}
        }

        /// <summary>
        /// Other items are keyed by the table's itemID, with the supplied count.
        /// </summary>
        private void OnCreateOtherItem(OtherItemTableData data, int count)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainOtherItem, data.itemID, count);
        }

        /// <summary>
        /// Handles stackable items added through a binder. A combinable item advances up to three
        /// quest types: one by item ID, one by grade, and one picked by its combinable category.
        /// Only Combinable and Consumable binders are handled; other item types add no progress.
        /// </summary>
        private void OnSupplyBinderReceive(ItemOverlapBinder binder, int count)
        {
            var itemType = binder.itemType;
            switch(itemType)
            {
                case ItemType.Combinable:
                    // The as-cast is dereferenced without a null check, so any binder with
                    // itemType Combinable must be a CombinableItemOverlapBinder.
                    var combinable = binder as CombinableItemOverlapBinder;
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainCombinableItem, combinable.itemID, count);
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainGradeCombinableItem, combinable.grade, count);

                    switch(combinable.combinableItemType)
                    {
                        case CombinableItemType.Weapon_Elevation:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainWeaponElevationItem, combinable.itemID, count);
                            break;

                        case CombinableItemType.Armor_Elevation:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainArmorElevationItem, combinable.itemID, count);
                            break;

                        case CombinableItemType.Accessory_Elevation:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainAccessoryElevationItem, combinable.itemID, count);
                            break;

                        case CombinableItemType.Weapon_Enhance:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainWeaponEnhanceItem, combinable.itemID, count);
                            break;

                        case CombinableItemType.Armor_Enhance:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainArmorEnhanceItem, combinable.itemID, count);
                            break;

                        case CombinableItemType.Accessory_Enhance:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainAccessoryEnhanceItem, combinable.itemID, count);
                            break;

                        // All three level-up material categories share one quest type,
                        // GainLevelUpItem, while elevation and enhance materials are split by
                        // weapon, armor and accessory.
                        case CombinableItemType.Weapon_LevelUp:
                        case CombinableItemType.Armor_LevelUp:
                        case CombinableItemType.Accessory_LevelUp:
                            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainLevelUpItem, combinable.itemID, count);
                            break;
                    }
                    break;

                case ItemType.Consumable:
                    // Consumables read itemID from the base binder, because no subtype data is
                    // needed.
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.GainConsumableItem, binder.itemID, count);
                    break;
            }
        }

        /// <summary>
        /// Keyed by the item's level after the exp gain. The count is the number of materials used,
        /// not the exp amount, so fusing 4 materials counts 4. Items that are neither equipment nor
        /// gem are ignored.
        /// </summary>
        private void onExpUpReceive(ItemInfo info, int exp, int material_count)
        {
            if(ItemType.Equipment == info.itemType)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.UseMaterialEquipmentItem, info.level, material_count);
            }
            else if(ItemType.Gem == info.itemType)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.UseMaterialGemItem, info.level, material_count);
            }
        }

        /// <summary>
        /// Keyed by the resulting level, so a quest can ask for an equipment or gem item to reach a
        /// given level. prev_level is unused.
        /// </summary>
        private void OnLevelUpReceive(ItemInfo info, int prev_level)
        {
            if(ItemType.Equipment == info.itemType)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LevelUpEquipmentItem, info.level);
            }
            else if(ItemType.Gem == info.itemType)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LevelUpGemItem, info.level);
            }
        }

        /// <summary>
        /// Every attempt counts, whatever its outcome, keyed by info.enhanceLevel as the smelter
        /// passes it. Protection items are reported only when some were used: protect_count 2 gives
        /// UseMaterialEnhanceProtectItem(0, 2).
        /// </summary>
        private void OnTryEnhanceUpReceive(ItemInfo info, int protect_count)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.EnhanceEquipmentItem, info.enhanceLevel);

            if(0 != protect_count)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.UseMaterialEnhanceProtectItem, 0, protect_count); 
            }
        }

        /// <summary>
        /// Raised in addition to the try event, so one successful attempt advances both
        /// EnhanceEquipmentItem and EnhanceSuccessEquipmentItem.
        /// </summary>
        private void OnSuccessEnhanceUpReceive(ItemInfo info, int prev_level)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.EnhanceSuccessEquipmentItem, info.enhanceLevel);
        }
        
        /// <summary>
        /// The failure counterpart of the success handler, also keyed by the current enhanceLevel.
        /// prev_level is unused.
        /// </summary>
        private void OnFailEnhanceUpReceive(ItemInfo info, int prev_level)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.EnhancefailureEquipmentItem, info.enhanceLevel);
        }

        /// <summary>
        /// Keyed by 0 whatever the item, so any sub-ability change counts the same.
        /// </summary>
        private void OnChangeSubAbilityReceive(ItemInfo info)
        {
			AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ChangeAbilityEquipmentItem, 0);
        }

        /// <summary>
        /// Keyed by the grade after elevation. Equipment and gems go to separate quest types; other
        /// item types are ignored.
        /// </summary>
        private void OnElevationReceive(ItemInfo info, int prev)
        {
            switch(info.itemType)
            {
                case ItemType.Equipment:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ElevationEquipmentItem, info.grade);
                    break;

                case ItemType.Gem:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ElevationGemItem, info.grade);
                    break;
            }
        }
        
        /// <summary>
        /// No item-type check here: any combine result counts as CombineEquipmentItem, keyed by its
        /// grade.
        /// </summary>
        private void OnCombineReceive(ItemInfo info)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.CombineEquipmentItem, info.grade);
        }

        /// <summary>
        /// Property upgrades exist only on equipment, so other ItemInfo types are skipped. Attempt,
        /// success and failure each have their own quest type, keyed by propertyLevel.
        /// </summary>
        private void OnTryPropertyUp(ItemInfo info)
        {
            if(info is EquipmentItemInfo)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.PropertyUpEquipmentItem, (info as EquipmentItemInfo).propertyLevel);
            }
        }

        private void OnSuccessPropertyUp(ItemInfo info, int prev_level)
        {
            if(info is EquipmentItemInfo)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.PropertySuccessEquipmentItem, (info as EquipmentItemInfo).propertyLevel);
            }
        }

        private void OnFailPropertyUp(ItemInfo info, int prev_level)
        {
            if(info is EquipmentItemInfo)
            {
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.PropertyFailureEquipmentItem, (info as EquipmentItemInfo).propertyLevel);
            }
        }

        /// <summary>
        /// Same equipment-only filter, done with as and a null check. Keyed by the limit-break
        /// level that results.
        /// </summary>
        private void OnLimitbreakLevelUpReceive(ItemInfo info, int prev)
        {
            var equip_info = info as EquipmentItemInfo;
            if(null == equip_info)
            {
                return;
            }

            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LimitbreakEquipmentItem, equip_info.limitbreakLevel);
        }

        /// <summary>
        /// Every stage clear is reported twice: once as a generic ClearStage and once as the clear
        /// for its dungeon type, both keyed by stageID. A dungeon type outside the four cases gets
        /// only the generic report.
        /// </summary>
        private void OnClearStageReceive(DungeonInfo dungeon_info, StageInfo stage_info)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearStage, stage_info.stageID);

            switch(dungeon_info.dungeonType)
            {
                case DungeonType.Normal:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearNormalDungeonStage, stage_info.stageID);
                    break;

                case DungeonType.Daily:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearDailyDungeonStage, stage_info.stageID);
                    break;

                case DungeonType.Elite:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearEliteDungeonStage, stage_info.stageID);
                    break;

                case DungeonType.Infinity:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearInfinityDungeonStage, stage_info.stageID);
                    break;
            }
        }

        /// <summary>
        /// Keyed by the dungeon level from its table data rather than by an ID, so a quest can ask
        /// for clearing a dungeon of a given level. group_info is unused.
        /// </summary>
        private void OnClearDungeonReceive(DungeonInfoGroup group_info, DungeonInfo dungeon_info)
        {
            switch(dungeon_info.dungeonType)
            {
                case DungeonType.Normal:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearLevelNormalDungeon, dungeon_info.dungeonTableData.dungeonLevel);
                    break;
                
                case DungeonType.Daily:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearLevelDailyDungeon, dungeon_info.dungeonTableData.dungeonLevel);
                    break;
                
                case DungeonType.Elite:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearLevelEliteDungeon, dungeon_info.dungeonTableData.dungeonLevel);
                    break;
                
                case DungeonType.Infinity:
                    AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearLevelInfinityDungeon, dungeon_info.dungeonTableData.dungeonLevel);
                    break;
            }
        }

        /// <summary>
        /// A sweep of an elite dungeon counts exactly like a normal clear of it, using the same
        /// quest type and dungeon-level key.
        /// </summary>
        private void OnSweepClearEliteDungeonReceive(EliteDungeonInfoGroup info_group, EliteDungeonInfo info)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearLevelEliteDungeon, info.dungeonTableData.dungeonLevel);
        }

        /// <summary>
        /// Infinity sweeps use their own quest type, keyed by 0, so they do not count toward
        /// ClearLevelInfinityDungeon.
        /// </summary>
        private void OnSweepClearInfinityDungeonReceive(InfinityDungeonInfoGroup info_group)
        {
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearSweepInfinityDungeon, 0);
        }

		/// <summary>
		/// Only level-ups in the elixir slot linked to the selected avatar count; level-ups in any
		/// other slot return without progress. Keyed by elixirID.
		/// </summary>
		private void OnElixirLevelUpInSlotReceive(ElixirSlot slot, ElixirInfo info, int prev_level)
		{
			if(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.elixirSlotUID != slot.uniqueID)
			{
				return;
			}

			AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LevelUpElixir, info.elixirID);
		}

		/// <summary>
		/// A prev_level of 0 or less means the skill was locked, so reaching level 1 from 0 reports
		/// UnlockSkill(1). Going from 3 to 4 reports LevelUpSkill(4).
		/// </summary>
		private void OnSkillLevelUpReceive(SkillInfo info, int prev_level)
		{
			if(0 >= prev_level)
			{
				AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.UnlockSkill, info.level);
			}
			else
			{
				AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.LevelUpSkill, info.level);
			}
		}

		/// <summary>
		/// Keyed by the purchased entry's shopID. The group argument is unused.
		/// </summary>
		private void OnBuyShopItemInGroupReceive(ShopInfoGroup group, ShopInfo info)
		{
			AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.BuyShopItem, info.shopID);
		}

		private void OnCompleteQuestReceive(QuestInfoGroup group, QuestInfo info)
		{
			AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.ClearQuestGroup, group.groupID);
		}

		private void OnAdViewReceive()
		{
			// Unlike the other keyless events here, which pass 0, ad views pass -1 as the key.
			AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.WatchAdvertisement, -1);
		}
        #endregion
    }
}
