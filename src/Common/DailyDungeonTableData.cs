/*
 * Daily dungeon row adding a weekday, the required battle power, a ticket count, and charge counts
 * and base prices split into current and other.
 */
namespace Common
{
	public interface DailyDungeonTableData : DungeonTableData {
		DailyType dailyType { get; }
		double battlePower {get;}
		int ticketCount { get; }

		int currentChargeCount {get;}
		int otherChargeCount {get;}

		int currentChargeBasePrice {get;}
		int otherChargeBasePrice {get;}
	}
}
