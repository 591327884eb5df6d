/*
 * Loads monster level rows from XML into groups keyed by each row's id, with one entry per level
 * in each group. GameTable drives parsing by calling ParseItem once per row. Each call builds a
 * MonsterLevelTableDataImpl holding the rewards and per-ability values, then finds or creates the
 * MonsterLevelTableDataGroupImpl for that id and passes the row to it. Groups and rows are each
 * kept twice, in a list for index order and in a dictionary for lookup, and the two are always
 * filled together. Each group tracks the highest level it has been given as maxLevel.
 */
using System.Collections.Generic;

namespace Common {
    public class MonsterLevelTableDataImpl : MonsterLevelTableData {
		private int id_ = default;
        private int level_ = default;
		private int reward_id_ = default;
		private int reward_coin_ = default;
		private long reward_exp_ = default;
		/// <summary>
		/// Holds the ability values exactly as passed to SetAbilityValueList, in input order, while
		/// ability_data_dict_ keeps one entry per AbilityType for lookup by type.
		/// </summary>
		private List<AbilityData> ability_data_list_ = new List<AbilityData>();
		private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();

		public int id {
			get {
				return this.id_;
			}
			set {
				this.id_ = value;
			}
		}

		public int level {
			get { 
				return this.level_;
			}
			set {
				this.level_ = value;
			}
		}

		public int rewardID {
			get {
				return this.reward_id_;
			}
			set {
				this.reward_id_ = value;
			}
		}

		public int rewardCoin {
			get {
				return this.reward_coin_;
			}
			set {
				this.reward_coin_ = value;
			}
		}

		public long rewardExp {
			get {
				return this.reward_exp_;
			}
			set {
				this.reward_exp_ = value;
			}
		}

		public int GetCountOfAbilityData() {
			return this.ability_data_list_.Count;
		}

		/// <summary>
		/// Only the upper bound is checked: an index at or past the count returns AbilityData.Empty
		/// rather than throwing.
		/// </summary>
		public AbilityData GetAbilityDataByIndex( int index ) {
			if ( index < this.ability_data_list_.Count ) {
				return this.ability_data_list_[ index ];
			}
			return AbilityData.Empty;
		}

		/// <summary>
		/// Returns AbilityData.Empty when no value of that type was set.
		/// </summary>
		public AbilityData GetAbilityDataByAbilityType( AbilityType ability_type ) {
			AbilityData ability_data = AbilityData.Empty;
			if ( this.ability_data_dict_.TryGetValue( ability_type, out ability_data ) ) {
				return ability_data;
			}
			return AbilityData.Empty;
		}

		/// <summary>
		/// Replaces both collections. It clears them, creates one new dictionary entry for the
		/// first occurrence of each ability type by copying its type and value, and then appends
		/// the whole input list. A later entry with a type already seen adds no dictionary entry.
		/// Pass the full list in one call, because earlier values are dropped.
		/// </summary>
		public void SetAbilityValueList( List<AbilityData> data_list ) {
			this.ability_data_list_.Clear();
			this.ability_data_dict_.Clear();
			foreach (AbilityData data in data_list) {
				AbilityData ability_data = AbilityData.Empty;
				if ( !this.ability_data_dict_.TryGetValue( data.abilityType, out ability_data ) ) {
					ability_data = new AbilityData();
					ability_data.abilityType = data.abilityType;
					ability_data.value = data.value;
					this.ability_data_dict_.Add( ability_data.abilityType, ability_data );					
				}
				ability_data.value += data.value;
			}
			this.ability_data_list_.AddRange( data_list );
		}
	}

	/// <summary>
	/// Collects the rows that share one level-table id, one row per level.
	/// </summary>
	public class MonsterLevelTableDataGroupImpl : MonsterLevelTableDataGroup {
		private int id_ = default;
		private int max_level_ = default;
		/// <summary>
		/// data_list_ keeps insertion order and data_dict_ maps each level to its row.
		/// </summary>
		private List<MonsterLevelTableDataImpl> data_list_ = new List<MonsterLevelTableDataImpl>();
		private Dictionary<int, MonsterLevelTableDataImpl> data_dict_ = new Dictionary<int, MonsterLevelTableDataImpl>();

		public int id {
			get {
				return this.id_;
			}
			set {
				this.id_ = value;
			}
		}

		public int maxLevel {
			get {
				return this.max_level_;
			}
			set {
				this.max_level_ = value;
			}
		}

		public int GetCountOfMonsterLevelTableData() {
			return this.data_list_.Count;
		}

		/// <summary>
		/// Returns null when the index is at or past the count.
		/// </summary>
		public MonsterLevelTableData GetMonsterLevelTableDataByIndex( int index ) {
			if ( index < this.data_list_.Count ) {
				return this.data_list_[ index ];
			}
			return null;
		}

		public MonsterLevelTableData GetMonsterLevelTableDataByLevel( int level ) {
			MonsterLevelTableDataImpl level_data = null;
			if ( this.data_dict_.TryGetValue( level, out level_data ) ) {
				return level_data;
			}
			return null;
		}

		/// <summary>
		/// A row whose level is already present is not stored, so the first row added for a level
		/// wins. maxLevel then becomes the larger of itself and that level; for example, adding
		/// levels 1, 3, 2 leaves it at 3. Because max_level_ starts at 0, it stays 0 if every level
		/// is zero or below.
		/// </summary>
		public void AddMonsterLevelTableData( MonsterLevelTableDataImpl level_data ) {
			MonsterLevelTableDataImpl data = null;
			if ( !this.data_dict_.TryGetValue( level_data.level, out data ) ) {
				data = level_data;
				this.data_dict_.Add( data.level, data );
				this.data_list_.Add( data );
			}

			if ( this.max_level_ < data.level ) {
				this.max_level_ = data.level;
			}
		}
	}
	
	/// <summary>
	/// Table of level groups, registered for GameTableType.MonsterLevel.
	/// </summary>
	public class MonsterLevelTableDataManagerImpl : GameTable<MonsterLevelTableDataManager>, MonsterLevelTableDataManager {
		private List<MonsterLevelTableDataGroupImpl> group_list_ = new List<MonsterLevelTableDataGroupImpl>();
		private Dictionary<int, MonsterLevelTableDataGroupImpl> group_dict_ = new Dictionary<int, MonsterLevelTableDataGroupImpl>();

		/// <summary>
		/// A new array is built on each read.
		/// </summary>
		public override GameTableType[] types {
			get {
				return new GameTableType[] {
					GameTableType.MonsterLevel
				};
			}
		}

		public int GetCountOfMonsterLevelTableDataGroup() {
			return this.group_list_.Count;
		}

		public MonsterLevelTableDataGroup GetMonsterLevelTableDataGroupByIndex( int index ) {
			if ( index < this.group_list_.Count ) {
				return this.group_list_[ index ];
			}
			return null;
		}

		public MonsterLevelTableDataGroup GetMonsterLevelTableDataGroupByID( int id ) {
			MonsterLevelTableDataGroupImpl level_data_group = null;
			if ( this.group_dict_.TryGetValue( id, out level_data_group ) ) {
				return level_data_group;
			}
			return null;
		}

		/// <summary>
		/// Reads one XML row. Each ability value comes from the attribute named by the AbilityType
		/// member's ToString, for every value from 0 up to AbilityType.Count, so the list has one
		/// entry per type in enum order.
		/// </summary>
		public override void ParseItem( int index, System.Xml.XmlReader reader ) {
			string id_string = reader.GetAttribute( "id" );
			string level_string = reader.GetAttribute( "level" );
			string reward_id_string = reader.GetAttribute("reward_table_id");
			string reward_coin_string = reader.GetAttribute("reward_gold");
			string reward_exp_string = reader.GetAttribute("reward_exp");
			List<AbilityData> data_list = new List<AbilityData>();
			for ( int i = 0; i < (int)AbilityType.Count; ++i ) {
				string data_string = reader.GetAttribute( ((AbilityType)i).ToString() );
				data_list.Add( new AbilityData( (AbilityType)i, data_string.ToDouble() ) );
			}

			MonsterLevelTableDataImpl level_data = new MonsterLevelTableDataImpl();
			level_data.id = id_string.ToInt();
			level_data.level = level_string.ToInt();
			level_data.rewardID = reward_id_string.ToInt();
			level_data.rewardCoin = reward_coin_string.ToInt();
			// The experience reward is read as a double and cast to long, which drops the fraction
			// toward zero; for example, "12.7" gives 12.
			level_data.rewardExp = (long)reward_exp_string.ToDouble();
			level_data.SetAbilityValueList( data_list );
			
			// Rows with the same id share one group. The group is created on the first such row
			// and added to both the dictionary and the list, so index order follows each id's
			// first appearance in the file.
			MonsterLevelTableDataGroupImpl level_data_group = null;
			if ( !this.group_dict_.TryGetValue( level_data.id, out level_data_group ) ) {
				level_data_group = new MonsterLevelTableDataGroupImpl();
				level_data_group.id = level_data.id;
				this.group_dict_.Add( level_data_group.id, level_data_group );
				this.group_list_.Add( level_data_group );
			}

			level_data_group.AddMonsterLevelTableData( level_data );
		}
	}
}
