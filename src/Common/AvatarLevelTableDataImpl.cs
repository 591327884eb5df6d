/*
 * Holds one avatar level: its level number, reward skill points, a max-level flag, a half-open exp
 * range in doubles, and ability bonuses kept both as the rows given and in a dictionary keyed by
 * ability type. The relative exp values rebase the range so it starts at zero.
 */
namespace Common
{
	using System.Collections.Generic;

	public class AvatarLevelTableDataImpl : AvatarLevelTableData
	{
		int level_;
		int reward_skill_point_;
		bool max_level_;
		double absolute_min_exp_;
		double absolute_max_exp_;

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

		public int rewardSkillPoint
		{
			get { return this.reward_skill_point_; }
			set { this.reward_skill_point_ = value; } 
		}

		public double absoluteMinExp
		{
			get { return this.absolute_min_exp_; }
			set { this.absolute_min_exp_ = value; } 
		}

		public double absoluteMaxExp
		{
			get { return this.absolute_max_exp_; }
			set { this.absolute_max_exp_ = value; } 
		}

		public double relativeMinExp
		{
			get { return 0.0; }
		}

		/// <summary>
		/// Width of the level's exp range; with absolute bounds 1000.0 and 2500.0 this is 1500.0,
		/// and relativeExp matches it since the relative minimum is always 0.0.
		/// </summary>
		public double relativeMaxExp
		{
			get { return this.absoluteMaxExp - this.absoluteMinExp; }
		}

		public double relativeExp
		{
			get { return this.relativeMaxExp - this.relativeMinExp; }
		}

		/// <summary>
		/// Lower bound inclusive, upper exclusive, so adjacent levels sharing a boundary never both
		/// claim the same exp.
		/// </summary>
		public bool ContainExp(double absolute_exp)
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

		/// <summary>
		/// An ability type not present in the dictionary yields AbilityData.Empty rather than null.
		/// </summary>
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
		/// Discards earlier contents, then fills the dictionary with one entry per distinct ability
		/// type and appends every row to the list in input order.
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
					new_data.value = data.value;

					this.ability_data_dict_.Add(new_data.abilityType, new_data);
				}

				new_data.value += data.value;
			}

			this.ability_data_list_.AddRange(data_list);
		}
	}
}
