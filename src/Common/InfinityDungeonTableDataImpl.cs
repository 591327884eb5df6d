/*
 * Holds one infinity dungeon's extra settings on top of the shared dungeon fields. These are
 * battle power, an unlock dungeon ID, a first-clear reward table ID and a ticket count.
 */
using UnityEngine;
using Utility;

namespace Common
{
	public class InfinityDungeonTableDataImpl : DungeonTableDataImpl, InfinityDungeonTableData
	{
		private double battle_power_ = 0;
		private int unlock_dungeon_id_ = 0;
		private int first_clear_reward_id_ = 0;
		/// <summary>
		/// Defaults to 0 here; the dungeon table parser sets it to 1 for every infinity dungeon.
		/// </summary>
		private int ticket_count_ = 0;

		public InfinityDungeonTableDataImpl() : base()
		{
		}
		
		public override DungeonType dungeonType
		{
			get
			{
				return DungeonType.Infinity;
			}
		}

		#region InfinityDungeonTableData
		public double battlePower
		{
			get
			{
				return this.battle_power_;
			}
			set
			{
				this.battle_power_ = value;
			}
		}

		public int unlockDungeonID
		{
			get
			{
				return this.unlock_dungeon_id_;
			}
			set
			{
				this.unlock_dungeon_id_ = value;
			}
		}

		public int firstClearRewardID
		{
			get
			{
				return this.first_clear_reward_id_;
			}
			set
			{
				this.first_clear_reward_id_ = value;
			}
		}

		public int ticketCount
		{
			get
			{
				return this.ticket_count_;
			}
			set
			{
				this.ticket_count_ = value;
			}
		}
		#endregion
	}
}
