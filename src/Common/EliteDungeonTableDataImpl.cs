/*
 * Holds one elite dungeon's settings on top of the shared dungeon fields and derives its entry and
 * result rules from them. These rules are unlock by player level, a recharge price that doubles
 * with each prior charge, a play-time limit in minutes and an HP percentage threshold. The dungeon
 * table parser sets the values, and callers read them through the EliteDungeonTableData interface.
 */
using UnityEngine;
using System;
using Utility;

namespace Common
{
	public class EliteDungeonTableDataImpl : DungeonTableDataImpl, EliteDungeonTableData
	{
		private int unlock_level_ = 0;
		private double battle_power_ = 0;
		private int free_ticket_count_ = 0;
		private CurrencyType charge_base_price_type_ = CurrencyType.Unknown;
		private int charge_base_price_ = 0;
		private CurrencyType clear_price_type_ = CurrencyType.Unknown;
		private int clear_price_ = 0;
		private float timeout_minute_ = 0f;
		private float percent_hp_ = 0f;

		public EliteDungeonTableDataImpl() : base()
		{
		}

		public override DungeonType dungeonType
		{
			get
			{
				return DungeonType.Elite;
			}
		}

		#region EliteDungeonTableData
		public int unlockLevel
		{
			get
			{
				return this.unlock_level_;
			}
			set
			{
				this.unlock_level_ = value;
			}
		}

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

		public int freeTicketCount
		{
			get
			{
				return this.free_ticket_count_;
			}
			set
			{
				this.free_ticket_count_ = value;
			}
		}

		public float timeoutMinute
		{
			get
			{
				return this.timeout_minute_;
			}
			set
			{
				this.timeout_minute_ = value;
			}
		}

		public float percentHP
		{
			get
			{
				return this.percent_hp_;
			}
			set
			{
				this.percent_hp_ = value;
			}
		}

		public CurrencyType chargeBasePriceType
		{
			get
			{
				return this.charge_base_price_type_;
			}
			set
			{
				this.charge_base_price_type_ = value;
			}
		}

		public int chargeBasePrice
		{
			get
			{
				return this.charge_base_price_;
			}
			set
			{
				this.charge_base_price_ = value;
			}
		}

		public CurrencyType clearPriceType
		{
			get
			{
				return this.clear_price_type_;
			}
			set
			{
				this.clear_price_type_ = value;
			}
		}

		public int clearPrice
		{
			get
			{
				return this.clear_price_;
			}
			set
			{
				this.clear_price_ = value;
			}
		}

		public CurrencyType GetChargePriceType()
		{
			return this.charge_base_price_type_;
		}

		/// <summary>
		/// Returns the base price times two to the power of charged_count, truncated to an int.
		/// Example: a base of 50 with 3 prior charges gives 50*8 = 400, and 0 charges gives the
		/// base price.
		/// </summary>
		public int GetChargePrice(int charged_count)
		{
			return (int)(this.charge_base_price_*Mathf.Pow(2, charged_count));
		}

		/// <summary>
		/// Inclusive: a player exactly at unlock_level_ passes.
		/// </summary>
		public bool IsUnlockLevel(int level)
		{
			return (this.unlock_level_ <= level);
		}

		/// <summary>
		/// Converts the limit from minutes to seconds and compares strictly. With a 3-minute limit,
		/// a 170-second run passes and a 180-second run does not.
		/// </summary>
		public bool IsAchievePlayTime(TimeSpan play_time)
		{
			return this.timeout_minute_ * 60f > play_time.TotalSeconds;
		}

		/// <summary>
		/// Scales percent_hp_ from a whole percentage to a fraction. Example: 30 becomes 0.3, so a
		/// min_hp_rate of 0.5 returns true and 0.3 returns false.
		/// </summary>
		public bool IsAchiveMinHpRate(float min_hp_rate)
		{
			return this.percent_hp_ * 0.01 < min_hp_rate;
		}
	#endregion
	}
}
