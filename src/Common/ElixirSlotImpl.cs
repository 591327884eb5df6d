/*
 * Tracks one elixir slot: a limit-break level plus one info per elixir table row, each created
 * through the owner on first access and cached by elixir ID. Ability totals add the current
 * limit-break row to every info's value, and battle power converts those totals through
 * AbilityData. Level-up and battle-power events raised by the infos are re-raised with this slot
 * as sender. Init must run before infos are created or loaded, since both call into the owner.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Common
{
	public class ElixirSlotImpl : ElixirSlot
	{
		public delegate void OnElixirLevelUp(ElixirSlot slot, ElixirInfo info, int prev_level);
		public delegate void OnChangeBattlePower(ElixirSlot slot);

		public event OnElixirLevelUp onElixirLevelUp = null;
		public event OnChangeBattlePower onChangeBattlePower = null;

		private ElixirInfoManagerImpl owner_ = null;

		private int unique_id_ = 0;
		public int uniqueID
		{
			get { return unique_id_; }
			set { unique_id_ = value; }
		}

		private Dictionary<int, ElixirInfo> info_dict_ = new Dictionary<int, ElixirInfo>();

		private int							limitbreak_level_ = 0;
		private ElixirLimitbreakLevelTableData	limitbreak_level_data_ = null;

		public int limitbreakLevel
		{
			get { return limitbreak_level_; }
			set { limitbreak_level_ = value; }
		}

		public ElixirLimitbreakLevelTableData limitbreakLevelData
		{
			get
			{
				// Re-reads the row whenever the cached row's level no longer matches, so setting
				// limitbreakLevel directly is enough; if the table has no row for the level, the
				// lookup repeats on every access and null is returned.
				if(limitbreak_level_data_ == null || limitbreak_level_data_.limitbreakLevel != limitbreak_level_)
				{
					limitbreak_level_data_ = GameTable<ElixirLimitbreakLevelTableDataManager>.instance.GetLimitbreakLevelTableDataByLevel(limitbreak_level_);
				}
				return limitbreak_level_data_;
			}
		}

		public ElixirLimitbreakLevelTableData nextLimitbreakLevelData
		{
			get
			{
				// With no row for the current level, such as before any limit-break, the first
				// table row is the next step.
				if(limitbreakLevelData == null)
					return GameTable<ElixirLimitbreakLevelTableDataManager>.instance.GetFirstLimitbreakLevelTableData();

				return GameTable<ElixirLimitbreakLevelTableDataManager>.instance.GetNextLimitbreakLevelTableDataByLevel(limitbreak_level_);
			}
		}

		public ElixirSlotImpl() {}

		public void Init(ElixirInfoManagerImpl owner)
		{
			owner_ = owner;
		}

		public void UnInit()
		{
			owner_ = null;
			info_dict_.Clear();
		}

		public bool IsLimitbreakable()
		{
			// Iterating by table count creates any info not yet created; a single info below max
			// level blocks the limit-break.
			for(int i=0; i<GetCountOfElixirInfo(); i++)
			{
				var elixir_info = GetElixirInfoByIndex(i);
				if(elixir_info.isMaxLevel == false)
					return false;
			}
			
			// With a current row, the slot can advance unless that row is the last; without one,
			// it can advance only if the table has a first row.
			return limitbreakLevelData != null ? !limitbreakLevelData.isMaxLevel : null != nextLimitbreakLevelData;
		}

		public int GetMaxLevel()
		{
			var elixir_info = GetElixirInfoByIndex(0);
			return elixir_info != null ? elixir_info.maxLevel : 0;
		}

		public void LimitbreakLevelUp()
		{
			int max_level = GameTable<ElixirLimitbreakLevelTableDataManager>.instance.maxLevel;
			// Clamped to the table's max: at level 4 of max 5 it becomes 5, and at 5 it stays 5
			// yet still updates the infos and raises the event.
			limitbreak_level_ = UnityEngine.Mathf.Min(limitbreak_level_+1, max_level);

			for(int i=0; i<GetCountOfElixirInfo(); i++)
			{
				var elixir_info = GetElixirInfoByIndex(i) as ElixirInfoImpl;
				if(elixir_info != null)				
					elixir_info.limitbreakLevel = limitbreak_level_;
			}

			if(onChangeBattlePower != null)
				onChangeBattlePower(this);
		}


		public int GetCountOfElixirInfo()
		{
			// The count comes from the elixir table, not from created infos, so index loops cover
			// every table row.
			return GameTable<ElixirTableDataManager>.instance.GetCountOfElixirTableData();
		}

		public ElixirInfo GetElixirInfoByIndex(int index)
		{
			ElixirTableData table_data = GameTable<ElixirTableDataManager>.instance.GetElixirTableDataByIndex(index);
			if(table_data == null)
				return null;

			return GetElixirInfoByID(table_data.id);
		}

		public ElixirInfo GetElixirInfoByID(int id)
		{
			ElixirInfo info = null;
			bool success = info_dict_.TryGetValue(id, out info);
			if(success == false)
			{
				// A new info gets the slot's current limit-break level and is subscribed here,
				// then stored under its elixirID.
				ElixirInfoImpl new_info = owner_.CreateElixirInfo(id);
				new_info.limitbreakLevel = limitbreak_level_;
				new_info.onLevelUp += OnElixirLevelUpReceive;
				new_info.onChangeBattlePower += OnChangeBattlePowerReceive;
				info_dict_.Add(new_info.elixirID, new_info);

				info = new_info;
			}

			return info;
		}

		public double GetAbilityValue(AbilityType ability_type)
		{
			double ability_value = 0;

			if(limitbreakLevelData != null)			
				ability_value += limitbreakLevelData.GetAbilityDataByAbilityType(ability_type);

			for (int i = 0; i < GetCountOfElixirInfo(); i++)
			{
				var elixir_info = GetElixirInfoByIndex(i);
				ability_value += elixir_info.GetAbilityValue(ability_type);
			}

			return ability_value;
		}

		public double GetBattlePower()
		{
			double battle_power = 0;

			// Sums battle power over AbilityType values 0 through 38, each using the full total
			// from GetAbilityValue.
			for (int i = 0; i < 39; ++i)
			{
				var ability_type = (AbilityType)i;
				double ability_value = GetAbilityValue(ability_type);
				AbilityData ability_data = new AbilityData(ability_type, ability_value);

				battle_power += ability_data.GetBattlePower();
			}

			return battle_power;
		}

		// - Private -
		private void OnElixirLevelUpReceive(ElixirInfo info, int prev_level)
		{
			if(onElixirLevelUp != null)
				onElixirLevelUp(this, info, prev_level);
		}

		private void OnChangeBattlePowerReceive(ElixirInfo info)
		{
			if(onChangeBattlePower != null)
				onChangeBattlePower(this);
		}

		// - JSon -
		public JsonData SaveToJsonData()
		{
			JsonData jdata = new JsonData();

			jdata["unique_id"] = unique_id_;
			jdata["limitbreak_level"] = limitbreak_level_;
			// Only infos already created are saved; with none the list key is null.
			jdata["info_list"] = null;
			if(0 < info_dict_.Count)
			{
				JsonData jinfo_ids = new JsonData();
				foreach(var key_value in info_dict_)
				{
					// Unique IDs rather than elixir IDs are written, matching the owner lookup in
					// LoadFromJsonData.
					jinfo_ids.Add(key_value.Value.uniqueID);
				}

				jdata["info_list"] = jinfo_ids;
			}

			return jdata;
		}

		public bool LoadFromJsonData(JsonData jdata)
		{
			if(null == jdata)
				return false;

			if(jdata["unique_id"] != null)
				unique_id_ = (int)jdata["unique_id"];

			if(jdata["limitbreak_level"] != null)
				limitbreak_level_ = (int)jdata["limitbreak_level"];

			// A missing or null info list loads no infos; the limit-break level read above is
			// applied to each resolved info.
			var jinfo_ids = jdata.ContainsKey("info_list") ? jdata["info_list"] : null;
			if(null != jinfo_ids)
			{
				for(int i = 0; i < jinfo_ids.Count; ++i)
				{
					// IDs the owner cannot resolve are skipped; resolved infos need distinct
					// elixirIDs, since Dictionary.Add throws on a repeated key.
					var new_info = owner_.GetElixirInfoByUID((int)jinfo_ids[i]) as ElixirInfoImpl;

					if(null != new_info)
					{
						new_info.limitbreakLevel = limitbreak_level_;
						new_info.onLevelUp += OnElixirLevelUpReceive;
						new_info.onChangeBattlePower += OnChangeBattlePowerReceive;
						info_dict_.Add(new_info.elixirID, new_info);
					}
				}
			}

			return true;
		}
	}
}
