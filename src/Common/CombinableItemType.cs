/*
 * Material kinds 0 to 12, with Max = 13 as their count; the first nine come in Weapon, Armor and
 * Accessory triples for LevelUp, Elevation and Enhance.
 */
namespace Common
{
	public enum CombinableItemType {
		Unknown = -1,
		Weapon_LevelUp = 0,
		Armor_LevelUp = 1,
		Accessory_LevelUp = 2,
		Weapon_Elevation = 3,
		Armor_Elevation = 4,
		Accessory_Elevation = 5,
		Weapon_Enhance = 6,
		Armor_Enhance = 7,
		Accessory_Enhance = 8,
		Enhance_Protect = 9,
		Property = 10,
		Limitbreak = 11,
		Rune = 12,
		Max = 13,
	}
}
