/*
 * Loads dungeon definition rows of five kinds from XML and answers lookups over them. ParseItem
 * receives an index from 0 to 4 that picks the kind. The matching Create method reads that row's
 * attributes, builds the typed record and appends it to its per-kind list. ParseItem then adds the
 * same object to a combined list and to a dictionary keyed by dungeon ID. Each record is therefore
 * held in its kind's list and in the combined collections, in parse order. The lookup methods (by
 * index, by ID, next in order, and existence checks) only read these collections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using Utility;

namespace Common
{
	public class DungeonTableDataManagerImpl : GameTable<DungeonTableDataManager>, DungeonTableDataManager
	{		
		/// <summary>
		/// Every parsed row of any kind, in the order ParseItem received them;
		/// GetNextDungeonTableDataByID depends on this order.
		/// </summary>
		private List<DungeonTableDataImpl> data_list_ = new List<DungeonTableDataImpl>();
		/// <summary>
		/// Holds the same objects as data_list_, keyed by dungeonID for lookup by ID, so keys must
		/// be unique across all five kinds.
		/// </summary>
		private Dictionary<int, DungeonTableDataImpl> data_dict_ = new Dictionary<int, DungeonTableDataImpl>();

		/// <summary>
		/// Per-kind lists, each filled only by its own Create method; once ParseItem finishes with
		/// a record it is also in data_list_.
		/// </summary>
		private List<NormalDungeonTableDataImpl> normal_dungeon_list_ = new List<NormalDungeonTableDataImpl>();
		private List<EliteDungeonTableDataImpl> elite_dungeon_list_ = new List<EliteDungeonTableDataImpl>();
		private List<DailyDungeonTableDataImpl> daily_dungeon_list_ = new List<DailyDungeonTableDataImpl>();
		private List<InfinityDungeonTableDataImpl> infinity_dungeon_list_ = new List<InfinityDungeonTableDataImpl>();
		private List<TutorialDungeonTableDataImpl> tutorial_dungeon_list_ = new List<TutorialDungeonTableDataImpl>();

		public DungeonTableDataManagerImpl()
			: base()
		{
		}

		/// <summary>
		/// The five table kinds this manager handles, listed in the same order as the case numbers
		/// 0 to 4 in ParseItem.
		/// </summary>
		public override GameTableType[] types
		{
			get
			{
				// A new array is built on every read of the property.
				return new GameTableType[]
				{
					GameTableType.NormalDungeon,
					GameTableType.EliteDungeon,
					GameTableType.DailyDungeon,
					GameTableType.InfinityDungeon,
					GameTableType.TutorialDungeon,
				};
			}
		}

		public int GetCountOfDungeonTableData()
		{
			return this.data_list_.Count;
		}

		/// <summary>
		/// Only indexes at or beyond Count give null; any other index goes straight to the list
		/// indexer.
		/// </summary>
		public DungeonTableData GetDungeonTableDataByIndex(int index)
		{
			if(index < this.data_list_.Count)
			{
				return this.data_list_[index];
			}
			return null;
		}

		/// <summary>
		/// On a miss TryGetValue leaves data as null, so both return paths give null for an unknown
		/// ID.
		/// </summary>
		public DungeonTableData GetDungeonTableDataByID(int dungeon_id)
		{
			DungeonTableDataImpl data = null;
			if(this.data_dict_.TryGetValue(dungeon_id, out data))
			{
				return data;
			}
			return data;
		}

		/// <summary>
		/// Finds the record after the given one in overall parse order, not within its own kind or
		/// by ID value. Example: if rows 101, 102 and 201 were parsed in that order, the next of
		/// 102 is 201 even when 201 is a different kind. The last record gives null because IndexOf
		/// plus one equals Count.
		/// </summary>
		public DungeonTableData GetNextDungeonTableDataByID(int dungeon_id)
		{
			DungeonTableDataImpl data = null;
			if(this.data_dict_.TryGetValue(dungeon_id, out data))
			{
				return this.GetDungeonTableDataByIndex(this.data_list_.IndexOf(data) + 1);
			}
			return null;
		}

		/// <summary>
		/// True when no loaded record of any kind carries this ID; this is a linear scan over
		/// data_list_, not a dictionary lookup.
		/// </summary>
		public bool IsInvalidDungeonID(int dungeon_id)
		{
			return !this.data_list_.Exists((v) => { return v.dungeonID == dungeon_id; });
		}

		public int GetCountOfNormalDungeonTableData()
		{
			return this.normal_dungeon_list_.Count;
		}

		public NormalDungeonTableData GetNormalDungeonTableDataByIndex(int index)
		{
			if(index < this.normal_dungeon_list_.Count)
			{
				return this.normal_dungeon_list_[index];
			}
			return null;
		}
		/// <summary>
		/// Same scan as IsInvalidDungeonID but limited to normal dungeons, so an ID belonging to
		/// another kind counts as invalid here; the elite, daily, infinity and tutorial variants
		/// below work the same way on their own lists.
		/// </summary>
		public bool IsInvalidNormalDungeonID(int dungeon_id)
		{
			return !this.normal_dungeon_list_.Exists((v) => { return v.dungeonID == dungeon_id; });
		}

		public int GetCountOfEliteDungeonTableData()
		{
			return this.elite_dungeon_list_.Count;
		}

		public EliteDungeonTableData GetEliteDungeonTableDataByIndex(int index)
		{
			if(index < this.elite_dungeon_list_.Count)
			{
				return this.elite_dungeon_list_[index];
			}
			return null;
		}
		public bool IsInvalidEliteDungeonID(int dungeon_id)
		{
			return !this.elite_dungeon_list_.Exists((v) => { return v.dungeonID == dungeon_id; });
		}

		public int GetCountOfDailyDungeonTableData()
		{
			return this.daily_dungeon_list_.Count;
		}

		public DailyDungeonTableData GetDailyDungeonTableDataByIndex(int index)
		{
			if(index < this.daily_dungeon_list_.Count)
			{
				return this.daily_dungeon_list_[index];
			}
			return null;
		}

		public bool IsInvalidDailyDungeonID(int dungeon_id)
		{
			return !this.daily_dungeon_list_.Exists((v) => { return v.dungeonID == dungeon_id; });
		}

		public int GetCountOfInfinityDungeonTableData()
		{
			return this.infinity_dungeon_list_.Count;
		}

		public InfinityDungeonTableData GetInfinityDungeonTableDataByIndex(int index)
		{
			if(index < this.infinity_dungeon_list_.Count)
			{
				return this.infinity_dungeon_list_[index];
			}
			return null;
		}

		public bool IsInvalidInfinityDungeonID(int dungeon_id)
		{
			return !this.infinity_dungeon_list_.Exists((v) => { return v.dungeonID == dungeon_id; });
		}

		public int GetCountOfTutorialDungeonTableData()
		{
			return this.tutorial_dungeon_list_.Count;
		}

		public TutorialDungeonTableData GetTutorialDungeonTableDataByIndex(int index)
		{
			if(index < this.tutorial_dungeon_list_.Count)
			{
				return this.tutorial_dungeon_list_[index];
			}
			return null;
		}

		public bool IsInvalidTutorialDungeonID(int dungeon_id)
		{
			return !this.tutorial_dungeon_list_.Exists((v) => { return v.dungeonID == dungeon_id; });
		}
		
		/// <summary>
		/// Sends one XML row to the Create method for its kind; an index outside 0 to 4 leaves data
		/// null, so the row is dropped without touching any collection.
		/// </summary>
		public override void ParseItem(int index, XmlReader reader)
		{
			DungeonTableDataImpl data = null;
			switch (index)
			{
				case 0: // normal
					data = this.CreateNormalDungeonData(reader);
				break;
				case 1: // elite
					data = this.CreateEliteDungeonData(reader);
				break;
				case 2: // daily
					data = this.CreateDailyDungeonData(reader);
				break;
				case 3: // infinity
					data = this.CreateInfinityDungeonData(reader);
				break;
				case 4: // tutorial
					data = this.CreateTutorialDungeonData(reader);
				break;
			}

			// The Create method has already appended the record to its per-kind list; here it is
			// also registered in the combined collections.
			if(data != null)
			{
				// Dictionary.Add throws ArgumentException on a repeated dungeon_id, even across
				// kinds. By then the record is already in its per-kind list, but it never reaches
				// data_list_ because the dictionary insert runs first.
				this.data_dict_.Add(data.dungeonID, data);
				this.data_list_.Add(data);
			}
		}
		
		/// <summary>
		/// Reads one normal-dungeon row. The level comes from the normal_level attribute, and
		/// unlock_level and unlock_dungeon_id give the two unlock values that
		/// NormalDungeonTableDataImpl keeps. Numeric attributes go through the Utility ToInt
		/// extension.
		/// </summary>
		public DungeonTableDataImpl CreateNormalDungeonData(XmlReader reader)
		{
			string dungeon_id = reader.GetAttribute("dungeon_id");
			string level = reader.GetAttribute("normal_level");
			string start_stage_id = reader.GetAttribute("start_stage_id");
			string end_stage_id = reader.GetAttribute("end_stage_id");
			string reward_id = reader.GetAttribute("reward_table_id");
			string name = reader.GetAttribute("name");
			string description = reader.GetAttribute("description");      
			string icon_path = reader.GetAttribute("icon_path");      
			string unlock_level = reader.GetAttribute("unlock_level"); 
			string unlock_dungeon_id = reader.GetAttribute("unlock_dungeon_id"); 

			NormalDungeonTableDataImpl norm = new NormalDungeonTableDataImpl();
			norm.dungeonID = dungeon_id.ToInt();
			norm.dungeonLevel = level.ToInt();
			norm.startStageID = start_stage_id.ToInt();
			norm.endStageID = end_stage_id.ToInt();
			norm.rewardID = reward_id.ToInt();
			norm.name = name;
			norm.description = description;
			norm.iconPath = icon_path;
			norm.unlockLevel = unlock_level.ToInt();
			norm.unlockDungeonID = unlock_dungeon_id.ToInt();
			// The per-kind list is filled here, not in ParseItem, so a direct call to this method
			// registers the record in normal_dungeon_list_ but not in data_list_ or data_dict_.
			this.normal_dungeon_list_.Add(norm);	
			
			return norm;
		}

		/// <summary>
		/// Reads one elite-dungeon row. The clear_count attribute feeds freeTicketCount, and
		/// recharge_price becomes the base price that GetChargePrice doubles per charge.
		/// timeout_minute and percent_hp feed the play-time and HP checks in
		/// EliteDungeonTableDataImpl.
		/// </summary>
		public DungeonTableDataImpl CreateEliteDungeonData(XmlReader reader)
		{
			string dungeon_id = reader.GetAttribute("dungeon_id");
			string level = reader.GetAttribute("elite_level");
			string start_stage_id = reader.GetAttribute("start_stage_id");
			string end_stage_id = reader.GetAttribute("end_stage_id");
			string reward_id = reader.GetAttribute("reward_table_id");
			string name = reader.GetAttribute("name");
			string description = reader.GetAttribute("description");      
			string icon_path = reader.GetAttribute("icon_path");      
			string unlock_level = reader.GetAttribute("unlock_level");
			string battle_power = reader.GetAttribute("battle_power"); 
			string free_ticketcount = reader.GetAttribute("clear_count"); 
			string recharge_price = reader.GetAttribute("recharge_price"); 
			string clear_price = reader.GetAttribute("clear_price");
			string timeout_minute = reader.GetAttribute("timeout_minute");
			string percent_hp = reader.GetAttribute("percent_hp");
		
			EliteDungeonTableDataImpl elite = new EliteDungeonTableDataImpl();
			elite.dungeonID = dungeon_id.ToInt();
			elite.dungeonLevel = level.ToInt();
			elite.startStageID = start_stage_id.ToInt();
			elite.endStageID = end_stage_id.ToInt();
			elite.rewardID = reward_id.ToInt();
			elite.name = name;
			elite.description = description;
			elite.iconPath = icon_path;
			elite.unlockLevel = unlock_level.ToInt();
			elite.battlePower = battle_power.ToDouble();
			elite.freeTicketCount = free_ticketcount.ToInt();
			// Both currency types are fixed to RedCash here; the row supplies only the amounts.
			elite.chargeBasePriceType = CurrencyType.RedCash;
			elite.chargeBasePrice = recharge_price.ToInt();
			elite.clearPriceType = CurrencyType.RedCash;
			elite.clearPrice = clear_price.ToInt();
			// Kept as a float so fractional minutes survive; IsAchievePlayTime multiplies it by 60
			// to compare with seconds.
			elite.timeoutMinute = timeout_minute.ToFloat();
			elite.percentHP = percent_hp.ToFloat();
			this.elite_dungeon_list_.Add(elite);

			return elite;
		}
		
		/// <summary>
		/// Reads one daily-dungeon row. daily_type is converted with the Utility ToDailyType
		/// extension, and the current and other charge counts and base prices are stored as
		/// separate pairs.
		/// </summary>
		public DungeonTableDataImpl CreateDailyDungeonData(XmlReader reader)
		{
			string dungeon_id = reader.GetAttribute("dungeon_id");
			string level = reader.GetAttribute("daily_level");
			string start_stage_id = reader.GetAttribute("start_stage_id");
			string end_stage_id = reader.GetAttribute("end_stage_id");
			string reward_id = reader.GetAttribute("reward_table_id");
			string name = reader.GetAttribute("name");
			string description = reader.GetAttribute("description");      
			string icon_path = reader.GetAttribute("icon_path");
			string daily_type = reader.GetAttribute("daily_type"); 
			string battle_power = reader.GetAttribute("battle_power"); 
			string free_ticketcount = reader.GetAttribute("free_ticket_count"); 
			string daily_current_charged_count = reader.GetAttribute("current_charge_count"); 
			string daily_other_charged_count = reader.GetAttribute("other_charge_count"); 
			string daily_current_charge_base_price = reader.GetAttribute("current_charge_base_price");
			string daily_other_charge_base_price = reader.GetAttribute("other_charge_base_price");
		
			DailyDungeonTableDataImpl daily = new DailyDungeonTableDataImpl();
			daily.dungeonID = dungeon_id.ToInt();
			daily.dungeonLevel = level.ToInt();
			daily.startStageID = start_stage_id.ToInt();
			daily.endStageID = end_stage_id.ToInt();
			daily.rewardID = reward_id.ToInt();
			daily.name = name;
			daily.description = description;
			daily.iconPath = icon_path;
			daily.dailyType = daily_type.ToDailyType();
			daily.battlePower = battle_power.ToDouble();
			// The free_ticket_count attribute goes into ticketCount, while the elite parser reads
			// clear_count into freeTicketCount.
			daily.ticketCount = free_ticketcount.ToInt();
			daily.currentChargeCount = daily_current_charged_count.ToInt();
			daily.otherChargeCount   = daily_other_charged_count.ToInt();
			daily.currentChargeBasePrice = daily_current_charge_base_price.ToInt();
			daily.otherChargeBasePrice   = daily_other_charge_base_price.ToInt();
			
			this.daily_dungeon_list_.Add(daily);

			return daily;
		}

		/// <summary>
		/// Reads one infinity-dungeon row, including a separate reward table ID for the first
		/// clear.
		/// </summary>
		public DungeonTableDataImpl CreateInfinityDungeonData(XmlReader reader)
		{
			string dungeon_id = reader.GetAttribute("dungeon_id");
			string level = reader.GetAttribute("infinity_level");
			string start_stage_id = reader.GetAttribute("start_stage_id");
			string end_stage_id = reader.GetAttribute("end_stage_id");
			string reward_id = reader.GetAttribute("reward_table_id");
			string name = reader.GetAttribute("name");
			string description = reader.GetAttribute("description");   
			string icon_path = reader.GetAttribute("icon_path");      
			string battle_power = reader.GetAttribute("battle_power"); 
			string unlock_dungeon_id = reader.GetAttribute("unlock_dungeon_id");
			string first_clear_reward_id = reader.GetAttribute("first_clear_reward_table_id");

			InfinityDungeonTableDataImpl infinity = new InfinityDungeonTableDataImpl();
			infinity.dungeonID = dungeon_id.ToInt();
			infinity.dungeonLevel = level.ToInt();
			infinity.startStageID = start_stage_id.ToInt();
			infinity.endStageID = end_stage_id.ToInt();
			infinity.rewardID = reward_id.ToInt();
			infinity.name = name;
			infinity.description = description;
			infinity.iconPath = icon_path;
			infinity.battlePower = battle_power.ToDouble();
			infinity.unlockDungeonID = unlock_dungeon_id.ToInt();
			infinity.firstClearRewardID = first_clear_reward_id.ToInt();
			// The ticket count is not read from XML; every infinity dungeon gets one ticket.
			infinity.ticketCount = 1;
			this.infinity_dungeon_list_.Add(infinity);

			return infinity;
		}
		
		/// <summary>
		/// Reads one tutorial-dungeon row; avatar_id and avatar_exp fill the tutorial-only fields
		/// as an int and a double. Unlike the other Create methods this one is private, so only
		/// ParseItem reaches it.
		/// </summary>
		private DungeonTableDataImpl CreateTutorialDungeonData(XmlReader reader)
		{
			string dungeon_id = reader.GetAttribute("dungeon_id");
			string level = reader.GetAttribute("infinity_level");
			string start_stage_id = reader.GetAttribute("start_stage_id");
			string end_stage_id = reader.GetAttribute("end_stage_id");
			string reward_id = reader.GetAttribute("reward_table_id");
			string name = reader.GetAttribute("name");
			string description = reader.GetAttribute("description");        
			string icon_path = reader.GetAttribute("icon_path");
			string avatar_id = reader.GetAttribute("avatar_id");        
			string avatar_exp = reader.GetAttribute("avatar_exp");        

			TutorialDungeonTableDataImpl tutorial = new TutorialDungeonTableDataImpl();
			tutorial.dungeonID = dungeon_id.ToInt();
			tutorial.dungeonLevel = level.ToInt();
			tutorial.startStageID = start_stage_id.ToInt();
			tutorial.endStageID = end_stage_id.ToInt();
			tutorial.rewardID = reward_id.ToInt();
			tutorial.name = name;
			tutorial.description = description;
			tutorial.iconPath = icon_path;
			tutorial.avatarID = avatar_id.ToInt();
			tutorial.avatarExp = avatar_exp.ToDouble();
			this.tutorial_dungeon_list_.Add(tutorial);
			return tutorial;
		}
		
	}
}
