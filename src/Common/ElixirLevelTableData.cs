/*
 * Builds the elixir level table, where each XML row describes one level of one elixir. A row
 * carries an upgrade coin price, up to three material items and up to three ability bonuses. The
 * manager's ParseItem turns a row into an ElixirLevelTableDataImpl and hands it to the group for
 * that elixir ID, creating the group the first time the ID appears. Each group keeps its levels in
 * insertion order and by level number. It also tracks the entry with the highest level and updates
 * isMaxLevel flags so that only that entry carries the flag. Lookups go from the manager to a
 * group to a level entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using Utility;

namespace Common
{ 
#region Level
	public class ElixirLevelTableDataImpl : ElixirLevelTableData
	{
		private int id_ = 0;
		private int level_ = 0;
		private bool max_level_ = false;

		/// <summary>
		/// Pairs of material item ID and count, as built by the manager's ParseItem.
		/// </summary>
		private List<Utility.Tuple<int, int>> material_item_list_ = new List<Utility.Tuple<int, int>>();

		private CurrencyType price_type_ = CurrencyType.Unknown;
		private int price_ = 0;
		
		/// <summary>
		/// Ability entries as given, duplicates included; ability_data_dict_ holds one summed entry
		/// per ability type.
		/// </summary>
		private List<AbilityData> ability_data_list_ = new List<AbilityData>();
		private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();
		
		public ElixirLevelTableDataImpl()
		{
		}
	#region ElixirLevelTableData
		public int id
		{
			get
			{
				return this.id_;
			}
			set
			{
				this.id_ = value;
			}
		}

		public int level
		{
			get
			{
				return this.level_;
			}
			set
			{
				this.level_ = value;
			}
		}

		public bool isMaxLevel
		{
			get
			{
				return this.max_level_;
			}
			set
			{
				this.max_level_ = value;
			}
		}

		/// <summary>
		/// Returns the same count as GetCountOfMaterialItem.
		/// </summary>
		public int GetCountOfMaterialItemData()
		{
			return this.material_item_list_.Count;
		}

		public CurrencyType priceType
		{
			get
			{
				return this.price_type_;
			}
			set
			{
				this.price_type_ = value;
			}
		}

		public int price
		{
			get
			{
				return this.price_;
			}
			set
			{
				this.price_ = value;
			}
		}
		
		public int GetCountOfMaterialItem()
		{
			return this.material_item_list_.Count;
		}

		/// <summary>
		/// Past the end it returns a newly constructed default tuple rather than null.
		/// </summary>
		public Utility.Tuple<int, int> GetMaterialItemDataByIndex(int index)
		{
			if(index < this.material_item_list_.Count)
			{
				return this.material_item_list_[index];
			}
			return new Utility.Tuple<int, int>();
		}

		public void SetMaterialItemList(List<Utility.Tuple<int, int>> list)
		{
			this.material_item_list_.Clear();
			this.material_item_list_.AddRange(list);
		}

		public int GetCountOfAbilityData()
		{
			return this.ability_data_list_.Count;
		}
		
		public AbilityData GetAbilityDataByIndex(int index)
		{
			if(index < this.ability_data_list_.Count)
			{
				return this.ability_data_list_[index];
			}
			
			return AbilityData.Empty;
		}
		
		/// <summary>
		/// Returns the per-type sum built by SetAbilityList, or AbilityData.Empty if the type did
		/// not appear.
		/// </summary>
		public AbilityData GetAbilityDataByAbilityType(AbilityType type)
		{
			AbilityData ret = AbilityData.Empty; 
			if(this.ability_data_dict_.TryGetValue(type, out ret))
			{
				return ret;
			}
			return AbilityData.Empty;
		}

		/// <summary>
		/// Replaces both collections: the list keeps every entry as given, while the dictionary
		/// adds up values of the same type. Example: (Attack, 10) and (Attack, 5) give two list
		/// entries but one dictionary entry with value 15.
		/// </summary>
		public void SetAbilityList(List<AbilityData> data_list)
		{
			this.ability_data_list_.Clear();
			this.ability_data_dict_.Clear();

			foreach(AbilityData item in data_list)
			{
				AbilityData data = AbilityData.Empty;
				// The first entry of a type starts a new AbilityData carrying that type; later
				// entries of the same type add onto the stored one.
				if(!this.ability_data_dict_.TryGetValue(item.abilityType, out data))
				{
					data = new AbilityData();
					data.abilityType = item.abilityType;
				}
				
				data.value += item.value;
				// The indexer overwrites the existing value, so writing back after each step keeps
				// the running sum in the dictionary.
				this.ability_data_dict_[data.abilityType] = data;
			}
			this.ability_data_list_.AddRange(data_list);
		}
	#endregion
	}
#endregion

#region LevelGroup
	public class ElixirLevelTableDataGroupImpl : ElixirLevelTableDataGroup
	{
		private int id_ = 0;
		/// <summary>
		/// Levels in the order they were added; GetNextElixirLevelTableDataByLevel steps through
		/// this order, not a sorted level order.
		/// </summary>
		private List<ElixirLevelTableDataImpl> data_list_ = new List<ElixirLevelTableDataImpl>();
        private Dictionary<int, ElixirLevelTableDataImpl> data_dict_ = new Dictionary<int, ElixirLevelTableDataImpl>();
		
		/// <summary>
		/// The entry with the highest level added so far. It stays null until the first
		/// AddLevelData call, so maxLevel and IsMaxLevel need at least one level added first.
		/// </summary>
		private ElixirLevelTableDataImpl max_level_table_data_ = null;	

		public ElixirLevelTableDataGroupImpl()
		{
		}
	#region ElixirLevelTableDataGroup
		public int id
		{
			get
			{
				return this.id_;
			}
			set
			{
				this.id_ = value;
			}
		}

        public int maxLevel
        {
            get
            {
                return this.max_level_table_data_.level;
            }
        }
		
		public ElixirLevelTableData maxLevelTableData
		{
			get
			{
				return this.max_level_table_data_;
			}
		}
		
		/// <summary>
		/// True for the top level and for any level above it.
		/// </summary>
		public bool IsMaxLevel(int level)
		{
            return level >= this.max_level_table_data_.level;
		}
		
		public int GetCountOfElixirLevelTableData()
		{
			return this.data_list_.Count;
		}
		
		public ElixirLevelTableData GetElixirLevelTableDataByIndex(int index)
		{
			if(index < this.data_list_.Count)
			{
				return this.data_list_[index];
			}
			return null;
		}
		
		/// <summary>
		/// Tries an exact level match first; otherwise any level at or above the maximum maps to
		/// the top entry. Example: with levels 1 to 10 stored, 12 returns the level-10 entry and 0
		/// returns null.
		/// </summary>
		public ElixirLevelTableData GetElixirLevelTableDataByLevel(int level)
		{
			ElixirLevelTableDataImpl data = null;
			if(this.data_dict_.TryGetValue(level, out data))
			{
				return data;
			}
			else if(this.IsMaxLevel(level))
			{
				return this.max_level_table_data_;	
			}
			return null;
		}
		
		/// <summary>
		/// Returns the entry stored after the given level's entry. With levels added as 1, 2, 3,
		/// asking for 2 gives 3, and asking for 3 gives the level-3 entry itself because it is the
		/// maximum. For a level not present, FindIndex gives -1, so the first stored entry is
		/// returned when the list is not empty.
		/// </summary>
		public ElixirLevelTableData GetNextElixirLevelTableDataByLevel(int level)
		{
			int level_data_index = this.data_list_.FindIndex((v) => {return v.level == level;});
			if(level_data_index + 1 < this.data_list_.Count)
			{
				return this.data_list_[level_data_index + 1];
			}
            else if(IsMaxLevel(level))
            {
				return max_level_table_data_;
            }
			return null;
		}
		
		/// <summary>
		/// A level already present is ignored, so the first row for a level wins.
		/// </summary>
		public void AddLevelData(ElixirLevelTableDataImpl level_data)
		{
			ElixirLevelTableDataImpl data = null;
			if(!this.data_dict_.TryGetValue(level_data.level, out data))
			{
				data = level_data;
				this.data_dict_.Add(data.level, data);
				this.data_list_.Add(data);
				// Promotes the new entry when it is the first one or outranks the current maximum,
				// clearing the old holder's flag before setting the new one. Example: adding
				// levels 1, 3, 2 leaves level 3 marked.
				if(this.max_level_table_data_ == null || this.maxLevel < data.level)
				{
					if(this.max_level_table_data_ != null)
					{
						this.max_level_table_data_.isMaxLevel = false;
					}

					this.max_level_table_data_ = data;

					if(this.max_level_table_data_ != null)
					{
						this.max_level_table_data_.isMaxLevel = true;
					}
				}
			}
		}
	#endregion
	}
#endregion

	//XmlTable
#region DataManager
	public class ElixirLevelTableDataManagerImpl : GameTable<ElixirLevelTableDataManager>, ElixirLevelTableDataManager
	{
		/// <summary>
		/// Number of numbered material and ability attribute sets ParseItem reads per row, named
		/// with suffixes 1 to 3.
		/// </summary>
		private readonly int MATERIAL_ITEM_COUNT = 3;
		private readonly int ABILITY_COUNT = 3;
	
		/// <summary>
		/// Groups in first-seen order and keyed by elixir ID; both collections hold the same
		/// objects.
		/// </summary>
		private List<ElixirLevelTableDataGroupImpl> group_list_ = new List<ElixirLevelTableDataGroupImpl>();
		private Dictionary<int, ElixirLevelTableDataGroupImpl> group_dict_ = new Dictionary<int, ElixirLevelTableDataGroupImpl>();
		
		public ElixirLevelTableDataManagerImpl() : base()
		{
		}
		
		public override GameTableType[] types
		{
			get 
			{
				return new GameTableType[] 
				{
					GameTableType.ElixirLevel,
				};
			}
		}

		#region GameDataTable_IElixirLevel
		public int GetCountOfElixirLevelTableDataGroup()
		{
			return this.group_list_.Count;
		}
		
		public ElixirLevelTableDataGroup GetElixirLevelTableDataGroupByIndex(int index)
		{
			if(index < this.group_list_.Count)
			{
				return this.group_list_[index];
			}
			return null;
		}
		
		public ElixirLevelTableDataGroup GetElixirLevelTableDataGroupByID(int id)
		{
			ElixirLevelTableDataGroupImpl group = null;
			if(this.group_dict_.TryGetValue(id, out group))
			{
				return group;
			}
			return null;
		}

		/// <summary>
		/// Null for an unknown elixir ID; otherwise the group's level lookup, including its
		/// fallback to the top level.
		/// </summary>
		public ElixirLevelTableData GetElixirLevelTableDataByIDAndLevel(int id, int level)
		{
			ElixirLevelTableDataGroupImpl group = null;
			if(this.group_dict_.TryGetValue(id, out group))
			{
                return group.GetElixirLevelTableDataByLevel(level);
			}
			return null;
		}
		#endregion
		
		#region XmlTable
		/// <summary>
		/// Builds one level entry from a row and files it under its elixir's group.
		/// </summary>
		public override void ParseItem(int index, XmlReader reader)
		{
			string elixir_id = reader.GetAttribute("elixir_id");
			string level = reader.GetAttribute("level");
			
			string level_up_price = reader.GetAttribute("level_up_price");

			List<Utility.Tuple<int, int>> material_list = new List<Utility.Tuple<int, int>>();
			for(int ii = 0; ii < this.MATERIAL_ITEM_COUNT; ++ii)
			{
				string material_id = reader.GetAttribute(string.Format("material{0}_id", ii+1));
				string material_count = reader.GetAttribute(string.Format("material{0}_count", ii+1));
				// A material whose ID converts to 0 is skipped, so empty slots in a row produce a
				// shorter list.
				if(material_id.ToInt() != 0)
				{	
					material_list.Add(new Utility.Tuple<int, int>(material_id.ToInt(), material_count.ToInt()));
				}
			}
			
			List<AbilityData> ability_list = new List<AbilityData>();
			for(int ii = 0; ii < this.ABILITY_COUNT; ++ii)
			{
				string ability_type = reader.GetAttribute(string.Format("ability_type{0}", ii+1));
				string ability_value = reader.GetAttribute(string.Format("ability_value{0}", ii+1));
				// Slots whose type converts to AbilityType.Unknown are skipped.
				if(ability_type.ToAbilityType() != AbilityType.Unknown)
				{
					ability_list.Add(new AbilityData(ability_type.ToAbilityType(), ability_value.ToDouble()));
				}
			}

			ElixirLevelTableDataImpl data = new ElixirLevelTableDataImpl();
			data.id = elixir_id.ToInt();
			data.level = level.ToInt();
            // The currency is always Coin; the row supplies only the amount.
            data.priceType = CurrencyType.Coin;
            data.price = level_up_price.ToInt();
			data.SetMaterialItemList(material_list);
			data.SetAbilityList(ability_list);

			// Creates and registers a group the first time an elixir ID appears, so group order
			// follows the first row of each elixir.
			ElixirLevelTableDataGroupImpl group = null;
			if(!this.group_dict_.TryGetValue(data.id, out group))
			{
				group = new ElixirLevelTableDataGroupImpl();
				group.id = data.id;
				this.group_dict_.Add(group.id, group);
				this.group_list_.Add(group);
			}
			group.AddLevelData(data);
		}
		#endregion
	}
#endregion
}
