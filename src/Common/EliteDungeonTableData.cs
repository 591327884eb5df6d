/*
 * Elite dungeon row: unlock level, battle power, free tickets, a time limit in minutes, an HP
 * percentage, a clear price, and a charge price that takes the number of charges so far.
 */
using System;

namespace Common
{
	public interface EliteDungeonTableData : DungeonTableData {
		int unlockLevel {get;}
		double battlePower {get;}
		int freeTicketCount {get;}
		float timeoutMinute { get; }
		float percentHP { get; }

		CurrencyType clearPriceType {get;}
		int clearPrice {get;}

		CurrencyType GetChargePriceType();
		int GetChargePrice(int charged_count);
		bool IsUnlockLevel(int level);
		bool IsAchievePlayTime(TimeSpan play_time);
		bool IsAchiveMinHpRate(float min_hp_rate);
	}
}
