/*
 * Fourteen categories numbered explicitly 0 to 13, so each name keeps a fixed integer.
 */
namespace Common
{
	public enum AccountType {
		Currency = 0,
		Avatar = 1,
		Item = 2,
		Dungeon = 3,
		Skill = 4,
		Mail = 5,
		Quest = 6,
		Attendance = 7,
		SerialAD = 8,
		Elixir = 9,
		Ranking = 10,
		Shop = 11,
		Record = 12,
		Reward = 13,
	}
}
