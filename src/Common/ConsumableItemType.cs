/*
 * Potion kinds 0 and 1; Max = 2 counts them and Unknown = -1 lies outside.
 */
namespace Common
{
	public enum ConsumableItemType {
		Unknown = -1,
		HpPotion = 0,
		MpPotion = 1,
		Max = 2,
	}
}
