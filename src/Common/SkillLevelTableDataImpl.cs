/*
 * Holds one skill level's settings: the unlock level, the MP cost, the price entries and the
 * ability bonuses. The setters fill it and the getters read it back. Abilities are kept twice:
 * once as the raw list in the given order, and once as a dictionary that sums the values for each
 * ability type.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;

namespace Common
{
	public class SkillLevelTableDataImpl : SkillLevelTableData
	{
		private int id_;
		private int level_;
		private bool max_level_;
		private int cost_mp_;
		private int unlock_level_;
		private List<Tuple<CurrencyType, int>> price_data_list_ = new List<Tuple<CurrencyType, int>>();
		private List<AbilityData> ability_data_list_ = new List<AbilityData>();
		private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();

		public int id { get { return id_; } set { id_ = value; } }
		public int level { get { return level_; } set { level_ = value; } }
		public bool isMaxLevel { get { return max_level_; } set { max_level_ = value; } }
		public int costMp { get { return cost_mp_; } set { cost_mp_ = value; } }
		public int unlockLevel
		{ get { return unlock_level_; } set { unlock_level_ = value; } }

		public bool IsUnLock(int avatar_level) {
			// Inclusive check: with an unlock level of 10, an avatar at level 10 is unlocked.
			return avatar_level >= unlock_level_;
		}

		public int GetCountOfPriceData() {
			return price_data_list_.Count;
		}

		public Tuple<CurrencyType, int> GetPriceDataByIndex(int index) {
			if (index < price_data_list_.Count) {
				return price_data_list_[index];
			}

			// An index past the end gives the type's default value instead of an entry.
			return default(Tuple<CurrencyType, int>);
		}

		public int GetCountOfAbilityData() {
			return ability_data_list_.Count;
		}

		public AbilityData GetAbilityDataByIndex(int index) {
			if (index < ability_data_list_.Count) {
				return ability_data_list_[index];
			}

			return AbilityData.Empty;
		}

		public AbilityData GetAbilityDataByAbilityType(AbilityType type) {
			AbilityData data = AbilityData.Empty;
			// An ability type with no entries gives AbilityData.Empty.
			if (ability_data_dict_.TryGetValue(type, out data)) {
				return data;
			}

			return AbilityData.Empty;
		}

		public void SetPriceDataList(List<Tuple<CurrencyType, int>> price_list) {
			// Replaces any earlier prices by copying the given entries into this object's own
			// list.
			price_data_list_.Clear();
			price_data_list_.AddRange(price_list);
		}

		public void SetAbilityList(List<AbilityData> data_list) {
			ability_data_list_.Clear();
			ability_data_dict_.Clear();
			foreach(var child in data_list) {
				AbilityData sum_data = AbilityData.Empty;
				// For example, entries Attack 5 and Attack 3 leave two items in the list but a
				// single dictionary value of 8 for Attack.
				if (!ability_data_dict_.TryGetValue(child.abilityType, out sum_data)) {
					sum_data = new AbilityData();
					sum_data.abilityType = child.abilityType;
					sum_data.value = child.value;
					ability_data_dict_.Add(sum_data.abilityType, sum_data);
				} else {
					sum_data.value += child.value;
					// The summed value is written back to the dictionary, so the total is stored
					// there explicitly.
					ability_data_dict_[sum_data.abilityType] = sum_data;
				}
			}
			ability_data_list_.AddRange(data_list);
		}
	}
}
