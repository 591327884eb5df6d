/*
 * Elite dungeon state: owned, charged and total tickets, a charge count, an unlock level and
 * battle power gates, clear-grade checks, ticket use and charge, and a sweep clear that returns
 * rewards.
 */
using System.Collections.Generic;

namespace Common
{
	public interface EliteDungeonInfo : DungeonInfo {
		event EliteDungeonInfoImpl.OnSweepClearDungeon onSweepClearDungeon;

		EliteDungeonTableData eliteDungeonData {get;}

		int ticketCount {get;}
		int chargedTicketCount {get;}
		int totalTicketCount {get;}

		int chargeCount {get;}

		int unlockLevel {get;}
		
		double battlePower {get;}

		bool IsUnlock(int level);
		bool IsSatisfy(double battle_power);

		/// <summary>
		/// Tests a single grade flag, while GetClearGrade returns a plain int rather than the flag
		/// set.
		/// </summary>
		bool IsAchieveByClearGradeType(EliteDungeonClearGradeType type);

		int GetClearGrade();
		string GetDescriptionByClearType(EliteDungeonClearGradeType type);

		bool IsConsumableTicket();		// 티켓 사용가능한가?
		void ConsumeTicket();

		void ChargeTicket();

		List<RewardInfo> SweepClear();
	}
}
