/*
 * Holds one avatar's saved state (IDs, slot UIDs, level exp and achievement exp) and derives its
 * level, progress rates, ability values and battle power from game tables and from its equipment
 * and elixir slots. Table rows are cached and fetched again only when the avatar ID changes or the
 * exp falls outside the cached row. Battle power is cached behind a dirty flag, which is set by
 * Init, by level-ups and by slot change events from the item and elixir managers. Init subscribes
 * to those events and UnInit unsubscribes and clears every field, so the two calls must be paired.
 */
namespace Common
{
	public class AvatarInfoImpl : AvatarInfo
	{
		private int unique_id_ = 0;
		private int avatar_id_ = 0;
		private int item_equip_slot_uid_ = 0;
		private int elixir_slot_uid_ = 0;
		private double absolute_exp_ = 0.000d;
		private int achievement_absolute_exp_ = 0;
		
		private double cached_battle_power_ = 0.0d;
		/// <summary>
		/// Dirty flag: GetBattlePower recomputes cached_battle_power_ only while this is true, then
		/// clears it.
		/// </summary>
		private bool refreshable_battle_power_ = false;
		
		private EquipmentItemEquipSlot item_equip_slot_ = null;
		private ElixirSlot elixir_slot_ = null;
		
		private AvatarTableData avatar_table_data_ = null;
		private AvatarLevelTableData level_table_data_ = null;
        private AvatarAchievementLevelTableData achievement_level_table_data_ = null;
		
		public delegate void OnGainExp (AvatarInfo info, double exp);
		public delegate void OnLevelUp (AvatarInfo info, int prev_level);
        public delegate void OnAchievementLevelUp(AvatarInfo info, int prev_level);
        public delegate void OnChangeBattlePower (AvatarInfo info, double prev_battle_power);
		
		public event OnGainExp onGainExp = null;
		public event OnLevelUp onLevelUp = null;
        public event OnAchievementLevelUp onAchievementLevelUp = null;
        public event OnChangeBattlePower onChangeBattlePower = null;
		
		public int uniqueID
		{
			get { return unique_id_; }
			set { unique_id_ = value; }
		}
		public int avatarID
		{
			get { return avatar_id_; }
			set { avatar_id_ = value; }
		}
		public int itemEquipSlotUID
		{
			get { return item_equip_slot_uid_; }
			set { item_equip_slot_uid_ = value; }
		}
		public int elixirSlotUID
		{
			get { return elixir_slot_uid_; }
			set { elixir_slot_uid_ = value; }
		}
        public double absoluteExp
        {
            get { return absolute_exp_; }
        }
		public double relativeExp
		{
			// Exp earned inside the current level, for example 130 total with a level minimum of
			// 100 gives 30.
			get { return absolute_exp_ - levelTableData.absoluteMinExp; }
		}
		public float relativeExpRate
		{
			get
			{
				// Avoids division by zero and shows a full bar at max level; otherwise, for
				// example, 30 of a 120-exp level gives 0.25.
				if (levelTableData.relativeExp == 0 || isMaxLevel)
					return 1.0f;
				
				return (float)(relativeExp / levelTableData.relativeExp);
			}
		}
		public int level
		{
			get { return levelTableData.level; }
		}
		public int maxLevel
		{
			get { return GameTable<AvatarLevelTableDataManager>.instance.maxLevel; }
		}
		public bool isMaxLevel
		{
			get { return levelTableData.isMaxLevel; }
		}
		
		public int achievementAbsoluteExp
		{
			get { return achievement_absolute_exp_; }
		}
		public int achievementRelativeExp
		{
			get { return achievement_absolute_exp_ - achievementLevelTableData.absoluteMinExp; }
		}
		public float achievementRelativeExpRate
		{
			get
			{
				if (achievementLevelTableData.relativeExp == 0 || isMaxAchievementLevel)
					return 1.0f;
				
				// Both operands are cast to float because integer division would truncate any
				// partial progress to 0.
				return (float)achievementRelativeExp / (float)achievementLevelTableData.relativeExp;
			}
		}
		public int achievementLevel
		{
			get { return achievementLevelTableData.level; }
		}
		public int maxAchievementLevel
		{
			get { return GameTable<AvatarAchievementLevelTableDataManager>.instance.maxLevel; }
		}
		public bool isMaxAchievementLevel
		{
			get { return achievementLevelTableData.isMaxLevel; }
		}
		
		public EquipmentItemEquipSlot itemEquipSlot
		{
			get
			{
				// Loaded lazily. With no UID a new slot is created and its UID stored, so the next
				// SaveToJsonData links this avatar to that slot.
				if (item_equip_slot_ == null)
				{
					if (item_equip_slot_uid_ == 0)
					{
						item_equip_slot_ = AccountInfo<ItemInfoManager>.instance.CreateEquipmentItemEquipSlot();						
						item_equip_slot_uid_ = item_equip_slot_.uniqueID;
					}
					else
					{
						item_equip_slot_ = AccountInfo<ItemInfoManager>.instance.GetEquipmentItemEquipSlotByUID(item_equip_slot_uid_);
					}
				}
				
				return item_equip_slot_;
			}
		}
		public ElixirSlot elixirSlot
		{
			get
			{
				if (elixir_slot_ == null)
				{
					if (elixir_slot_uid_ == 0)
					{
						elixir_slot_ = AccountInfo<ElixirInfoManager>.instance.CreateElixirSlot();
						elixir_slot_uid_ = elixir_slot_.uniqueID;
					}
					else
					{
						elixir_slot_ = AccountInfo<ElixirInfoManager>.instance.GetElixirSlotByUID(elixir_slot_uid_);
					}
				}
				
				return elixir_slot_;
			}
		}
		public AvatarTableData avatarTableData
		{
			get
			{
				// Fetched again when avatar_id_ has changed since the row was cached.
				if (avatar_table_data_ == null || avatar_table_data_.avatarID != avatar_id_)
					avatar_table_data_ = GameTable<AvatarTableDataManager>.instance.GetAvatarTableDataByID(avatar_id_);
				
				return avatar_table_data_;
			}
		}
		public AvatarLevelTableData levelTableData
		{
			get
			{
				// Fetched again only when the cached row reports that it no longer contains the
				// current exp, so exp changes move the level without extra bookkeeping.
				if (level_table_data_ == null || level_table_data_.ContainExp(absolute_exp_) == false)
					level_table_data_ = GameTable<AvatarLevelTableDataManager>.instance.GetAvatarLevelTableDataByExp(absolute_exp_);
				
				return level_table_data_;
			}
		}
		public AvatarLevelTableData prevLevelTableData
		{
			get
			{
				// Looked up on every read, with no caching.
				return GameTable<AvatarLevelTableDataManager>.instance.GetPrevAvatarLevelTableDataByLevel(level);
			}
		}
		public AvatarAchievementLevelTableData achievementLevelTableData
		{
			get
			{
                if (achievement_level_table_data_ == null || achievement_level_table_data_.ContainExp(achievement_absolute_exp_) == false)
                    achievement_level_table_data_ = GameTable<AvatarAchievementLevelTableDataManager>.instance.GetAvatarAchievementLevelTableDataByExp(achievement_absolute_exp_);
				
                return achievement_level_table_data_;
			}
		}
		
		public void Init ()
		{
			// The managers hold a reference to this object through these handlers until UnInit
			// removes them. Setting the flag makes the first GetBattlePower compute a value.
			AccountInfo<ElixirInfoManager>.instance.onChangeElixirBattlePower += OnChangeBattlePowerOfElixirSlotReceive;
			AccountInfo<ItemInfoManager>.instance.onChangeBattlePowerOfEquipmentEquipSlot += OnChangeBattlePowerOfEquipmentItemEquipSlot;
			
			refreshable_battle_power_ = true;
		}
		public void UnInit ()
		{
			// Every field is cleared so the instance can be reused for another avatar.
			unique_id_ = 0;
			avatar_id_ = 0;
			item_equip_slot_uid_ = 0;
			elixir_slot_uid_ = 0;
			absolute_exp_ = 0.0d;
			achievement_absolute_exp_ = 0;
			
			cached_battle_power_ = 0.0d;
			refreshable_battle_power_ = false;
			
			item_equip_slot_ = null;
			elixir_slot_ = null;
			
			avatar_table_data_ = null;
			level_table_data_ = null;
			achievement_level_table_data_ = null;
			
			AccountInfo<ElixirInfoManager>.instance.onChangeElixirBattlePower -= OnChangeBattlePowerOfElixirSlotReceive;
			AccountInfo<ItemInfoManager>.instance.onChangeBattlePowerOfEquipmentEquipSlot -= OnChangeBattlePowerOfEquipmentItemEquipSlot;
		}

		/// <summary>
		/// Returns whether the level changed. Once the new total reaches max level, exp is clamped
		/// to that level's minimum, and the excess over that minimum is reported as the gain. For
		/// example, with a max-level minimum of 1000, 990 plus 30 reports 20 and stores 1000.
		/// </summary>
		public bool ExpUp (double exp)
		{
			int prev_level = level;
			double gain_exp = exp;
			bool levelup = false;
			absolute_exp_ += exp;
			
			if (isMaxLevel)
			{
				gain_exp = absolute_exp_ - levelTableData.absoluteMinExp;
				absolute_exp_ = levelTableData.absoluteMinExp;
			}
			
			if (0 < gain_exp)
			{
				if (onGainExp != null)
				{
					onGainExp(this, gain_exp);
				}
			}
			
			// level is read again after the exp change, which moves levelTableData to the new row.
			if (level != prev_level)
			{
				levelup = true;
				if (onLevelUp != null)
				{
					onLevelUp(this, prev_level);
				}
				
				// Read before the cache is marked dirty, so if the cache was current this is the
				// battle power from before the level-up; the new value is computed lazily on the
				// next call.
				double prev_battle_power = GetBattlePower();
				refreshable_battle_power_ = true;
				
				if (onChangeBattlePower != null)
				{
					onChangeBattlePower(this, prev_battle_power);
				}
			}
			
			return levelup;
		}
        public bool AchievementExpUp(int exp)
        {
            int prev_level = achievementLevel;
            bool levelup = false;
            achievement_absolute_exp_ += exp;

            // Achievement exp is clamped the same way at max level, but it raises no gain event.
            if (isMaxAchievementLevel)
            {
                achievement_absolute_exp_ = achievementLevelTableData.absoluteMinExp;
            }

            if (achievementLevel != prev_level)
            {
                levelup = true;
                if (onAchievementLevelUp != null)
                {
                    onAchievementLevelUp(this, prev_level);
                }

                double prev_battle_power = GetBattlePower();
                refreshable_battle_power_ = true;

                if (onChangeBattlePower != null)
                {
                    onChangeBattlePower(this, prev_battle_power);
                }
            }

            return levelup;
        }
		
		private void OnChangeBattlePowerOfEquipmentItemEquipSlot (EquipmentItemEquipSlot equip_slot)
		{
			// Ignores other avatars' slots and any slot this avatar has not loaded yet. The event
			// is raised only when the recomputed battle power actually differs.
			if (item_equip_slot_ == null || item_equip_slot_.uniqueID != equip_slot.uniqueID)
				return;
			
			double prev_battle_power = GetBattlePower();
			refreshable_battle_power_ = true;
			
			if (prev_battle_power == GetBattlePower())
				return;
			
			if (onChangeBattlePower != null)
			{
				onChangeBattlePower(this, prev_battle_power);
			}
		}
		private void OnChangeBattlePowerOfElixirSlotReceive (ElixirSlot slot)
		{
			// Same filtering and change check as the equipment handler, applied to this avatar's
			// elixir slot.
			if (elixir_slot_ == null || elixir_slot_.uniqueID != slot.uniqueID)
				return;
			
			double prev_battle_power = GetBattlePower();
			refreshable_battle_power_ = true;
			
			if (prev_battle_power == GetBattlePower())
				return;
			
			if (onChangeBattlePower != null)
			{
				onChangeBattlePower(this, prev_battle_power);
			}
		}
		
		/// <summary>
		/// Same sum as GetAbilityValue, but without the avatar table's base value.
		/// </summary>
		public double GetUIAbilityValue (AbilityType ability_type)
		{
			double	leveltable_data_value = (double)levelTableData.GetAbilityDataByAbilityType(ability_type);
            double  achievementleveltable_data_value = (double)achievementLevelTableData.GetAbilityDataByAbilityType(ability_type);
			double	itemequip_slot_value = itemEquipSlot.GetAbilityValue(ability_type);
			double	elixir_slot_value = elixirSlot.GetAbilityValue(ability_type);

			return leveltable_data_value + itemequip_slot_value + elixir_slot_value + achievementleveltable_data_value;
		}
		public double GetAbilityValue (AbilityType ability_type)
		{
			double	avatartable_data_value = (double)avatarTableData.GetAbilityDataByAbilityType(ability_type);
			double	leveltable_data_value = (double)levelTableData.GetAbilityDataByAbilityType(ability_type);
            double achievementleveltable_data_value = (double)achievementLevelTableData.GetAbilityDataByAbilityType(ability_type);
			double	itemequip_slot_value = itemEquipSlot.GetAbilityValue(ability_type);
			double	elixir_slot_value = elixirSlot.GetAbilityValue(ability_type);
			
			return avatartable_data_value + leveltable_data_value + itemequip_slot_value +
                   achievementleveltable_data_value + elixir_slot_value;
		}
		/// <summary>
		/// Sums the battle power of both slots with that of the avatar, level and achievement table
		/// rows for each ability type from 0 up to AbilityType.Max.
		/// </summary>
		public double GetBattlePower ()
		{
			if (refreshable_battle_power_)
			{
				cached_battle_power_ = 0.0d;
				
				if (itemEquipSlot != null)
				{
					cached_battle_power_ += itemEquipSlot.GetBattlePower();
				}
				if (elixirSlot != null)
				{
					cached_battle_power_ += elixirSlot.GetBattlePower();
				}
				
				for (int i = 0; i < (int)AbilityType.Max; i++)
				{
					AbilityType type = (AbilityType)i;
					AbilityData avatartable_data_value = avatarTableData.GetAbilityDataByAbilityType(type);
					AbilityData leveltable_data_value = levelTableData.GetAbilityDataByAbilityType(type);
                    AbilityData achievement_data_value = achievementLevelTableData.GetAbilityDataByAbilityType(type);
					
					cached_battle_power_ += avatartable_data_value.GetBattlePower();
					cached_battle_power_ += leveltable_data_value.GetBattlePower();
					cached_battle_power_ += achievement_data_value.GetBattlePower();
				}
				
				refreshable_battle_power_ = false;
			}
			
			return cached_battle_power_;
		}
		
		public LitJson.JsonData SaveToJsonData()
		{
			LitJson.JsonData jdata = new LitJson.JsonData();
			
			jdata["unique_id"]						= unique_id_;
			jdata["avatar_id"]						= avatar_id_;
			jdata["item_equip_slot_uid"]			= item_equip_slot_uid_;
			jdata["elixir_slot_uid"]				= elixir_slot_uid_;
			// Level exp is saved as a string to keep the double value; the achievement exp is a
			// plain int.
			jdata["absolute_exp"]					= absolute_exp_.ToString();
			jdata["achievement_absolute_exp"]		= achievement_absolute_exp_;
			
			return jdata;
		}
		/// <summary>
		/// Keys that are missing leave the current values as they are; a non-null jdata always
		/// returns true.
		/// </summary>
		public bool LoadFromJsonData (LitJson.JsonData jdata)
		{
			if (jdata == null)
				return false;
			
			if (jdata["unique_id"] != null)					unique_id_				= (int)jdata["unique_id"];
			if (jdata["avatar_id"] != null)					avatar_id_				= (int)jdata["avatar_id"];
			if (jdata["item_equip_slot_uid"] != null)		item_equip_slot_uid_	= (int)jdata["item_equip_slot_uid"];
			if (jdata["elixir_slot_uid"] != null)			elixir_slot_uid_		= (int)jdata["elixir_slot_uid"];
			
			if (jdata["absolute_exp"] != null)
			{
				// Accepts level exp saved as an int, a long or the string form written by
				// SaveToJsonData.
				if (jdata["absolute_exp"].IsInt)
					absolute_exp_ = (int)jdata["absolute_exp"];
				else if (jdata["absolute_exp"].IsLong)
					absolute_exp_ = (long)jdata["absolute_exp"];
				else
					absolute_exp_ = ((string)jdata["absolute_exp"]).ToDouble();
			}
			
			if (jdata["achievement_absolute_exp"] != null)					achievement_absolute_exp_ = (int)jdata["achievement_absolute_exp"];
			
			return true;
		}
	}
}
