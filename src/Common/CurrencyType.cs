/*
 * Currency kinds 0 to 3 with Max = 4; Gold is an alias of Coin, so both are 0.
 */
namespace Common
{
	public enum CurrencyType {
		Unknown = -1,
		Coin = 0,
		RedCash = 1,
		BlueCash = 2,
		SkillPoint = 3,
		Max = 4,
		Gold = Coin,
	}
}
