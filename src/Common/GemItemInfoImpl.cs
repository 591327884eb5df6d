/*
 * Models a gem item: its equip slot, its experience total and its randomly rolled sub abilities.
 * Its level, experience bar and main abilities come from a level table row, found from the gem's
 * level data id and experience and cached until either no longer matches. ExpUp and Elevation
 * change the gem and raise onSmelt and onChangeBattlePower. GetNextLevelItem and
 * GetNextElevationItem preview those changes on one reused copy, while CloneItem makes a new copy
 * each time. SaveToJsonData and LoadFromJsonData add the gem's fields to the JSON keys the base
 * class handles.
 */
using UnityEngine;

using System.Collections.Generic;

using LitJson;


namespace Common
{
	public class GemItemInfoImpl : ItemInfoImpl, GemItemInfo
	{
		public delegate void OnSmelt(ItemInfo info);
		public delegate void OnChangedBattlePower(ItemInfo info);

		/// <summary>
		/// ExpUp raises these only when its experience actually changed, and Elevation raises them
		/// on every successful elevation; Copy does not carry subscribers over to a copy.
		/// </summary>
		public event OnSmelt	onSmelt;
		public event OnChangedBattlePower onChangeBattlePower;

		/// <summary>
		/// 장착된 슬롯 고유번호 ( LocalGemItemEquipSlot.slotUID )
		/// </summary>
		private int					equiped_slot_uid_;

		/// <summary>
		/// 현재 장착 인덱스 ( LocalGemItemEquipSlot.slotIndex )
		/// </summary>
		private int					equiped_slot_index_;

		/// <summary>
		/// 아이템 파편의 (레벨 미포함) 절대적 경험치
		/// </summary>
		private int					absolute_exp_;

		/// <summary>
		/// 캐시
		/// </summary>
		private ItemLevelTableData	level_table_data_;

		/// <summary>
		/// 랜덤으로 받은 서브 어빌리티
		/// </summary>
		private List<AbilityData>				sub_ability_data_list_ = new List<AbilityData>();

		/// <summary>
		/// 랜덤으로 받은 서브 어빌리티
		/// </summary>
		private Dictionary<AbilityType, AbilityData>	sub_ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();

		/// <summary>
		/// 복사용
		/// </summary>
		private GemItemInfoImpl		copy_item_;

		public GemItemInfoImpl()
			: base()
		{}

		public int equipedSlotUID
		{
			get { return equiped_slot_uid_; }

			set { equiped_slot_uid_ = value; }
		}

		public int equipedSlotIndex
		{
			get { return equiped_slot_index_; }

			set { equiped_slot_index_ = value; }
		}

		public int equipedItemUID
		{
			get 
			{ 
				// Resolves the slot through the account's item manager and returns that slot's
				// owner item UID, or 0 when the manager finds no slot.
				var equip_slot = AccountInfo<ItemInfoManager>.instance.GetGemItemEquipSlotByUID(equiped_slot_uid_);
				if (equip_slot != null)
				{
					return equip_slot.ownerItemUID;
				}

				return 0;
			}
		}

		public override bool				isEquiped
		{ 
			// Any nonzero slot UID counts as equipped, so 0 marks an unequipped gem.
			get { return (0 != equiped_slot_uid_); }
		}

		public int							absoluteExp
		{
			get { return absolute_exp_; }
		}

		public int							relativeExp
		{
			// Experience within the current level, for example absolute exp 150 in a row starting
			// at 100 gives 50.
			get { return absolute_exp_ - levelTableData.absoluteMinExp; }
		}

		/// <summary>
		/// Fraction of the current level's bar that is filled. For example, with absoluteMinExp
		/// 100, absolute exp 150 and absoluteMaxExp 200, the rate is 50 / 100 = 0.5.
		/// </summary>
		public float						relativeExpRate
		{
			get
			{
				int level_width = levelTableData.absoluteMaxExp - levelTableData.absoluteMinExp;

				// A zero-width level or a max-level gem reads as a full bar, which also keeps
				// the division from dividing by zero.
				if (0 == level_width || isMaxLevel)
				{
					return 1.0f;
				}

				return (relativeExp / (float)level_width);
			}
		}

		public override int					level
		{
			get { return levelTableData.level; }
		}

		public int							maxLevel
		{
			get {	return gemItemTableData.maxLevel; }
		}

		public override bool				isMaxLevel
		{
			// Uses <= so a level above the table's max still reads as max.
			get { return (maxLevel <= level); }
		}

		public override int					grade
		{
			get { return gemItemTableData.grade; }
		}

        public override int                 rarity
        {
            get { return gemItemTableData.rarity; }
        }
        
        public int                          materialGainExp
		{
			get { return levelTableData.materialGainExp; }
		}

		public CurrencyType					materialUsePriceType
		{
			get { return levelTableData.materialUsePriceType; }
		}

		public int							materialUsePrice
		{	
			get { return levelTableData.materialUsePrice; }
		}

		public GemItemType					gemItemType
		{
			get { return gemItemTableData.gemItemType; }
		}

		public GemItemTableData				gemItemTableData
		{
			// The as cast yields null when the item's table data is not GemItemTableData.
			get { return itemTableData as GemItemTableData; }
		}

		public ItemLevelTableData				levelTableData
		{
			get
			{
				// Refetches when nothing is cached, when the gem's level data id changed (for
				// example after Elevation switches itemID), or when the experience has moved
				// outside the cached row's range.
				if ((null == level_table_data_) ||
					gemItemTableData.levelDataID != level_table_data_.id ||
					false == level_table_data_.ContainExp(absolute_exp_))
				{
					level_table_data_ = GameTable<ItemLevelTableDataManager>.instance.GetItemLevelTableDataByIDAndExp(gemItemTableData.levelDataID, absolute_exp_);	// 해당 경험치 레벨테이블
				}

				return level_table_data_;
			}
		}

		public void ExpUp(int exp)
		{
			// Adds the experience, then caps it at the start of the max level. For example, if the
			// max level row starts at 1000, 950 plus 100 gives 1050, which resolves to max level
			// and is set back to 1000.
			int prev_exp = absolute_exp_;

			absolute_exp_ += exp;

			if (isMaxLevel)
			{
                absolute_exp_ = levelTableData.absoluteMinExp;
			}

			// At max level, adding 50 to 1000 ends back at 1000, so no event fires.
			if (prev_exp != absolute_exp_)
			{
				if (null != this.onSmelt)
				{
					this.onSmelt(this);		// 한단계 상승이 됬으므로, 가공완료의 의미
				}

				if (null != this.onChangeBattlePower)
				{
					this.onChangeBattlePower(this);
				}
			}
		}

		public void Elevation()
		{	
			if (gemItemTableData.isElevationable)
			{
				// Experience restarts at 0 for the new item id, and itemTableData reloads because
				// the id changed.
				absolute_exp_ = 0;
				
				itemID = gemItemTableData.elevationItemID;

				// Rerolls sub abilities, passing the current sub ability types as the fix list for
				// the new roll.
				GenerateSubAbility(	sub_ability_data_list_.ConvertAll<AbilityType>(delegate(AbilityData v)
				{
					return v.abilityType;	// 기존에 갖고있던 어빌리티는 강제로 재생성
				} ));	// 진화시만 랜덤 옵션
				
				if (null != this.onSmelt)
				{
					this.onSmelt(this);		// 한단계 진화했으므로, 가공완료의 의미
				}

				if (null != this.onChangeBattlePower)
				{
					this.onChangeBattlePower(this);
				}
			}
		}

		public bool IsUsableExpMaterial(int item_id)
		{
			// Accepts any item id whose table entry is a Gem; an unknown id returns false.
			ItemTableData item_table_data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
			if (null == item_table_data)
			{
				return false;
			}

			return (ItemType.Gem == item_table_data.itemType);
		}

		public GemItemInfoImpl GetNextLevelItem(int exp)
		{
			// One copy_item_ is reused, so each preview call overwrites the object returned by the
			// previous one.
			if(null == copy_item_)
			{
				copy_item_ = new GemItemInfoImpl();
			}

			copy_item_.Copy(this);
			copy_item_.ExpUp(exp);
			return copy_item_;
		}

		public GemItemInfoImpl GetNextElevationItem()
		{
			if(null == copy_item_)
			{
				copy_item_ = new GemItemInfoImpl();
			}

			copy_item_.Copy(this);
			copy_item_.Elevation();
			return copy_item_;
		}

		public GemItemInfoImpl CloneItem()
		{
			// Unlike the preview methods, returns a new independent object on every call.
			GemItemInfoImpl clone = new GemItemInfoImpl();
			clone.Copy(this);
			return clone;
		}

		public int GetCountOfSubAbilityData()
		{
			return sub_ability_data_list_.Count;
		}

		public AbilityData GetSubAbilityDataByIndex(int index)
		{
			// An index past the end returns AbilityData.Empty instead of throwing.
			if(index < sub_ability_data_list_.Count)
			{
				return sub_ability_data_list_[index];
			}

			return AbilityData.Empty;
		}

		public AbilityData GetSubAbilityDataByAbilityType(AbilityType ability_type)
		{
			var ability = AbilityData.Empty;
			if (sub_ability_data_dict_.TryGetValue(ability_type, out ability))
			{
				return ability;
			}

			return AbilityData.Empty;
		}


		public int GetCountOfMainAbilityData()
		{
			return levelTableData.GetCountOfAbilityData();
		}
		public AbilityData GetMainAbilityDataByIndex(int index)
		{
			return levelTableData.GetAbilityDataByIndex(index);
		}

		public AbilityData GetMainAbilityDataByAbilityType(AbilityType ability_type)
		{
			return levelTableData.GetAbilityDataByAbilityType(ability_type);
		}

		public void GenerateSubAbility(List<AbilityType> fix_list)
		{
			// Both collections are cleared together so the list and the per-type dictionary stay
			// in step. If the sub ability table row is missing, the gem is left with no sub
			// abilities.
			sub_ability_data_dict_.Clear();
			sub_ability_data_list_.Clear();

			ItemSubAbilityTableData table_data_sub_ability = GameTable<ItemSubAbilityTableDataManager>.instance.GetItemSubAbilityTableDataByID(gemItemTableData.subAbilityDataID);
			if (null != table_data_sub_ability)
			{
				foreach (var ability in table_data_sub_ability.GetAbilityDataByRandom(fix_list))
				{
					sub_ability_data_dict_.Add(ability.abilityType, ability);
					sub_ability_data_list_.Add(ability);
				}
			}
		}

		public double GetAbilityValue(AbilityType ability_type)
		{
			// Each ability type combines the level table's main value with the rolled sub value; a
			// type absent from either contributes that source's empty value.
			double main_ability = (double)levelTableData.GetAbilityDataByAbilityType(ability_type);
			double sub_ability = (double)GetSubAbilityDataByAbilityType(ability_type);
			return (main_ability + sub_ability);
		} 

		public double GetBattlePower()
		{
			double sum_value = 0;

			// Sums the battle power of ability types 0 through 38, with each one built from the
			// combined main and sub value for that type.
			for(int i = 0; i < 39; ++ i)
			{
				AbilityType ability_type = (AbilityType)i;

				AbilityData battle_power_ability = new AbilityData(ability_type, GetAbilityValue(ability_type));
				sum_value += battle_power_ability.GetBattlePower();
			}

			return sum_value;
		}

		private void Copy(GemItemInfoImpl item)
		{
			// The copy gets unique id 0 but the same item id, experience, slot UID and sub
			// abilities; its level table cache is rebuilt on first use.
			uniqueID = 0;	// 고유번호는 복제하지 않음
			itemID = item.itemID;
			absolute_exp_ = item.absolute_exp_;
			equiped_slot_uid_ = item.equiped_slot_uid_;
			sub_ability_data_list_.Clear();
			sub_ability_data_dict_.Clear();
			foreach (var data in item.sub_ability_data_list_)
			{
				sub_ability_data_list_.Add(data);
				sub_ability_data_dict_.Add(data.abilityType, data);
			}
		}

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata["equiped_slot_uid"] = equiped_slot_uid_; 
			jdata["equiped_slot_index"] = equiped_slot_index_; 
			jdata["absolute_exp"] = absolute_exp_;   

			// With no sub abilities the key is null, and loading reads it as none.
			jdata["sub_ability_data_list"] = null;
			if (0 < sub_ability_data_list_.Count)
			{
				JsonData jdata_ability = new JsonData();
				foreach (var data in sub_ability_data_list_)
				{
					jdata_ability.Add(data.SaveToJsonData());
				}
				jdata["sub_ability_data_list"] = jdata_ability;
			}

			return jdata;
		}

		public override bool LoadFromJsonData(JsonData jdata)
		{
			// The base returns false only for null input.
			bool const_load = base.LoadFromJsonData(jdata);
			if(false == const_load)	// 파싱에 실패한 경우
			{
				return false;
			}

			// A key saved as null is skipped, and the field keeps its current value.
			if (null != jdata["equiped_slot_uid"])
			{
				equiped_slot_uid_ = (int)jdata["equiped_slot_uid"];
			}

			if (null != jdata["equiped_slot_index"])
			{
				equiped_slot_index_ = (int)jdata["equiped_slot_index"];
			}

			if (null != jdata["absolute_exp"])
			{
				absolute_exp_ = (int)jdata["absolute_exp"];
			}

			// Sub abilities are read only when the key exists and is not null, which matches how
			// SaveToJsonData writes an empty list. Entries are added in saved order to both the
			// list and the dictionary.
			JsonData jdata_ability = jdata.ContainsKey("sub_ability_data_list") ? jdata["sub_ability_data_list"] : null;
			if (null != jdata_ability)
			{
				for (int i = 0; i < jdata_ability.Count; ++i)
				{
					AbilityData new_data = new AbilityData();
					new_data.LoadFromJsonData(jdata_ability[i]);
                    sub_ability_data_dict_.Add(new_data.abilityType, new_data);
                    sub_ability_data_list_.Add(new_data);
				}
			}

			return true;
		}
	}
}
