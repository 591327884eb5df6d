/*
 * Weekdays from Monday = 0 to Sunday = 6, unlike System.DayOfWeek, where Sunday is 0.
 */
namespace Common
{
	public enum DailyType {
		Unknown = -1,
		Monday = 0,
		Tuesday = 1,
		Wednesday = 2,
		Thursday = 3,
		Friday = 4,
		Saturday = 5,
		Sunday = 6,
		Max = 7,
	}
}
