/*
 * Limit break rows with a max level; lookups by index or level, and for the first row and the rows
 * next to and before a given level.
 */
namespace Common
{
	public interface ElixirLimitbreakLevelTableDataManager {
		int maxLevel {get;}
		ElixirLimitbreakLevelTableData maxLevelTableData {get;}

		bool IsMaxLevel(int level);

		int GetCountOfLimitbreakLevelTableData();
		ElixirLimitbreakLevelTableData GetLimitbreakLevelTableDataByIndex(int index);
		ElixirLimitbreakLevelTableData GetLimitbreakLevelTableDataByLevel(int level);
		ElixirLimitbreakLevelTableData GetNextLimitbreakLevelTableDataByLevel(int level);
		ElixirLimitbreakLevelTableData GetPrevLimitbreakLevelTableDataByLevel(int level);
		ElixirLimitbreakLevelTableData GetFirstLimitbreakLevelTableData();
	}
}
