/*
 * Dungeon kinds 0 to 4; Max = 5 counts them and Unknown = -1 lies outside.
 */
namespace Common
{
	public enum DungeonType {
		Unknown = -1,
		Normal = 0,
		Elite = 1,
		Daily = 2,
		Infinity = 3,
		Tutorial = 4,
		Max = 5,
	}
}
