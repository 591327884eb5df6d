/*
 * Builds the achievement level table from XML rows, one ParseItem call per row, keeping entries in
 * a list in row order and in a dictionary keyed by level. Each level's minimum exp is copied from
 * the previous level's maximum, so rows must arrive in ascending level order for the ranges to
 * chain. Parsing tracks the highest level seen as the max-level entry, which lookups fall back to
 * for values at or beyond the top; the max-level members dereference it, so they need at least one
 * parsed row.
 */
namespace Common
{
	using System.Xml;
	using System.Collections.Generic;

	public class AvatarAchievementLevelTableDataManagerImpl : GameTable<AvatarAchievementLevelTableDataManager>, AvatarAchievementLevelTableDataManager
	{
		private AvatarAchievementLevelTableDataImpl max_level_table_data_ = null;

		private List<AvatarAchievementLevelTableDataImpl> data_list_ = new List<AvatarAchievementLevelTableDataImpl>();

		private Dictionary<int, AvatarAchievementLevelTableDataImpl> data_dict_ = new Dictionary<int, AvatarAchievementLevelTableDataImpl>();

		/// <summary>
		/// Number of numbered ability attribute pairs read per row, ability_type1/ability_value1
		/// through ability_type6/ability_value6.
		/// </summary>
		private readonly int ABILITY_COUNT = 6;

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[] 
				{
					GameTableType.AvatarAchievementLevel,
				};
			}
		}

		public int maxLevel
		{
			get { return this.max_level_table_data_.level; }
		}

		public AvatarAchievementLevelTableData maxLevelTableData
		{
			get { return this.max_level_table_data_; }
		}

		public bool IsMaxLevel(int level)
		{
			return (level >= (this.max_level_table_data_.level));
		}

		public bool IsMaxLevelByExp(int exp)
		{
			return (exp >= this.max_level_table_data_.absoluteMaxExp);
		}
		/// <summary>
		/// A level missing from the dictionary but at or above the max level maps to the max
		/// entry's list index, so with a top level of 10, level 15 returns the index of level 10;
		/// any other miss gives -1.
		/// </summary>
		public int GetIndexByAvatarAchievementLevel(int level)
		{
			AvatarAchievementLevelTableDataImpl data = null;

			if (!this.data_dict_.TryGetValue(level, out data))
			{
				if (IsMaxLevel(level))
				{
					data = this.max_level_table_data_;
				}
			}

			if (data != null)
			{
				return this.data_list_.IndexOf(data);
			}

			return -1;
		}

		public int GetCountOfAvatarAchievementLevelTableData()
		{
			return this.data_list_.Count;
		}

		public AvatarAchievementLevelTableData GetAvatarAchievementLevelTableDataByIndex(int index)
		{
			if (index < this.data_list_.Count)
			{
				return this.data_list_[index];
			}
			return null;
		}

		public AvatarAchievementLevelTableData GetAvatarAchievementLevelTableDataByLevel(int level)
		{
			AvatarAchievementLevelTableDataImpl data = null;

			if (this.data_dict_.TryGetValue(level, out data))
			{
				return data;
			}
			else
			{
				if (IsMaxLevel(level))
				{
					return this.max_level_table_data_;
				}
			}

			return null;
		}

		public AvatarAchievementLevelTableData GetAvatarAchievementLevelTableDataByExp(int absolute_exp)
		{
			// The linear scan returns the first level whose half-open range holds the exp; if none
			// does, only exp at or past the top level's maximum maps to the max entry, and
			// anything else, such as negative exp, gives null.
			var data = this.data_list_.Find(v => { return v.ContainExp(absolute_exp); });
			
			if (data != null)
			{
				return data;
			}
			else
			{
				if (IsMaxLevelByExp(absolute_exp))
				{
					return this.max_level_table_data_;
				}
			}

			return null;
		}

		public int GetAbsoluteMaxExpOfPrevLevel(int level)
		{
			AvatarAchievementLevelTableDataImpl data = null;

			// A level whose predecessor hasn't been parsed, such as the first one, gets 0 here, so
			// its range starts at 0 exp.
			if (this.data_dict_.TryGetValue(level - 1, out data))
			{
				return data.absoluteMaxExp;
			}
			return 0;
		}

		public override void ParseItem(int index, XmlReader reader)
		{
			var level_str = reader.GetAttribute("level");
			var absolute_max_exp_str = reader.GetAttribute("absolute_max_exp");

			var ability_data_list = new List<AbilityData>();

			for (var i = 0; i < this.ABILITY_COUNT; i++)
			{
				var ability_type_str = reader.GetAttribute(string.Format("ability_type{0}", (i + 1)));
				var ability_value_str = reader.GetAttribute(string.Format("ability_value{0}", (i + 1)));

				ability_data_list.Add(new AbilityData(ability_type_str.ToAbilityType(), ability_value_str.ToDouble()));
			}

			var new_data = new AvatarAchievementLevelTableDataImpl();
			new_data.level = level_str.ToInt();
			new_data.absoluteMinExp = GetAbsoluteMaxExpOfPrevLevel(new_data.level);
			new_data.absoluteMaxExp = absolute_max_exp_str.ToInt();
			new_data.SetAbilityDataList(ability_data_list);

			this.data_dict_.Add(new_data.level, new_data);
			this.data_list_.Add(new_data);

			// Clearing the flag on the previous max before replacing it keeps exactly one entry
			// marked isMaxLevel.
			if (this.max_level_table_data_ == null
				|| this.max_level_table_data_.level < new_data.level)
			{
				if (this.max_level_table_data_ != null)
				{
					this.max_level_table_data_.isMaxLevel = false;
				}
				this.max_level_table_data_ = new_data;
				if (this.max_level_table_data_ != null)
				{
					this.max_level_table_data_.isMaxLevel = true;
				}
			}
		}
	}
}
