/*
 * Holds one achievement level's exp range, max-level flag and ability bonuses. Absolute exp covers
 * the half-open range from absoluteMinExp up to but not including absoluteMaxExp, and the relative
 * values rebase that range to start at zero. Abilities are kept twice: the rows as given, and
 * per-type totals for lookup by type.
 */
namespace Common
{
	using System.Collections.Generic;

	public class AvatarAchievementLevelTableDataImpl : AvatarAchievementLevelTableData
	{
		int level_;
		bool max_level_;
		int absolute_min_exp_;
		int absolute_max_exp_;

		public int level
		{
			get { return this.level_; }
			set { this.level_ = value; } 
		}

		public bool isMaxLevel
		{
			get { return this.max_level_; }
			set { this.max_level_ = value; } 
		}

		public int absoluteMinExp
		{
			get { return this.absolute_min_exp_; }
			set { this.absolute_min_exp_ = value; } 
		}

		public int absoluteMaxExp
		{
			get { return this.absolute_max_exp_; }
			set { this.absolute_max_exp_ = value; } 
		}

		public int relativeMinExp
		{
			get { return 0; }
		}

		/// <summary>
		/// For a level spanning 100 to 250 absolute exp this gives 150; relativeExp equals the same
		/// width because the relative minimum is always 0.
		/// </summary>
		public int relativeMaxExp
		{
			get { return this.absoluteMaxExp - this.absoluteMinExp; }
		}

		public int relativeExp
		{
			get { return this.relativeMaxExp - this.relativeMinExp; }
		}

		/// <summary>
		/// The upper bound is exclusive, so exp exactly at absoluteMaxExp falls into the next
		/// level's range.
		/// </summary>
		public bool ContainExp(int absolute_exp)
		{
			return (this.absolute_min_exp_ <= absolute_exp && absolute_exp < this.absolute_max_exp_);
		}

		private List<AbilityData> ability_data_list_ = new List<AbilityData>();

		private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();

		public int GetCountOfAbilityData()
		{
			return this.ability_data_list_.Count;
		}

		public AbilityData GetAbilityDataByIndex(int index)
		{
			if (index < this.ability_data_list_.Count)
			{
				return this.ability_data_list_[index];
			}
			return AbilityData.Empty;
		}

		public AbilityData GetAbilityDataByAbilityType(AbilityType ability_type)
		{
			var data = AbilityData.Empty;
			
			if (this.ability_data_dict_.TryGetValue(ability_type, out data))
			{
				return data;
			}
			
			return AbilityData.Empty;
		}

		/// <summary>
		/// Rows sharing an ability type are summed into one dictionary entry, while the list keeps
		/// every row: rows A=3 and A=4 give a dictionary value of 7 and a list of two rows.
		/// </summary>
		public void SetAbilityDataList(List<AbilityData> data_list)
		{
			this.ability_data_list_.Clear();
			this.ability_data_dict_.Clear();

			foreach (var data in data_list)
			{
				var new_data = AbilityData.Empty;

				if (!this.ability_data_dict_.TryGetValue(data.abilityType, out new_data))
				{
					new_data = new AbilityData ();
					new_data.abilityType = data.abilityType;
					new_data.value = 0;

					this.ability_data_dict_.Add(new_data.abilityType, new_data);
				}

				new_data.value += data.value;
				this.ability_data_dict_[new_data.abilityType] = new_data;
			}

			this.ability_data_list_.AddRange(data_list);
		}
	}
}
