/*
 * Level rows of one elixir ID with a max level; lookups by index, by level, and for the row after
 * a given level.
 */
namespace Common
{
	public interface ElixirLevelTableDataGroup {
		int id {get;}
		int maxLevel {get;}
		ElixirLevelTableData maxLevelTableData {get;}

		bool IsMaxLevel(int level);

		int GetCountOfElixirLevelTableData();
		ElixirLevelTableData GetElixirLevelTableDataByIndex(int index);
		ElixirLevelTableData GetElixirLevelTableDataByLevel(int level);
		ElixirLevelTableData GetNextElixirLevelTableDataByLevel(int level);
	}
}
