namespace Common
{
	/// <summary>
	/// A daily dungeon that needs a minimum battle power.
	/// </summary>
	public interface DailyDungeonInfo : DungeonInfo {
		
		DailyType dailyType {get;}

		DailyDungeonTableData dailyDungeonTableData {get;}

		double battlePower {get;}								// 전투력 

		/// <summary>
		/// Compares the given power with battlePower to decide whether entry is allowed.
		/// </summary>
		bool IsSatisfy(double battle_power);
	}

	/// <summary>
	/// Daily dungeons for one day of the week, with their shared tickets and charges.
	/// </summary>
	public interface DailyDungeonInfoDailyGroup {
		DailyType dailyType { get; }

		bool selected { get; }					// 현재 선택된 요일 그룹인가?
		
		// -- ticket count
		int ticketCount { get; }				// 티켓 소유 개수
		int chargedTicketCount { get; }			// 충전되어 있는 티켓 개수
		int totalTicketCount { get; }			// 소유 + 충전 티켓 개수
		int maxTicketCount { get; }				// 티켓 소유 최대 개수

		// -- charge count
		int chargeCount { get; }
		/// <summary>
		/// chargeCount, remainChargeCount and maxChargeCount track how many purchases are left.
		/// </summary>
		int remainChargeCount { get; }
		int maxChargeCount { get; }

		int GetCountOfDailyDungeonInfo();
		DailyDungeonInfo GetDailyDungeonInfoByIndex(int index);
		DailyDungeonInfo GetDailyDungeonInfoByID(int dungeon_id);
		/// <summary>
		/// Check this before spending a ticket.
		/// </summary>
		bool IsConsumableTicket();							// 해당 컨슘머블 티켓을 소모 가능한가?
		bool IsChargable();									// 티켓충전 가능한가?
		CurrencyType GetChargePriceType();					// 티켓충전 시 가격타입
		int GetChargePrice();								// 티켓충전 가격
	}
}
