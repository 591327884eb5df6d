/*
 * Part slots run from 0 to 4; Max = 5 counts them and Unknown = -1 lies outside that range.
 */
namespace Common
{
	public enum ActorPartSlotType {
		Unknown = -1,
		Weapon = 0,
		Helmat = 1,
		Armor = 2,
		Glove = 3,
		Shoes = 4,
		Max = 5,
	}
}
