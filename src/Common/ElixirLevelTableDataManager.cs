/*
 * Collection of per-elixir level groups; GetElixirLevelTableDataByIDAndLevel reaches a single row
 * in one call.
 */
namespace Common
{
	public interface ElixirLevelTableDataManager {
		int GetCountOfElixirLevelTableDataGroup();
		ElixirLevelTableDataGroup GetElixirLevelTableDataGroupByIndex(int index);
		ElixirLevelTableDataGroup GetElixirLevelTableDataGroupByID(int id);

		ElixirLevelTableData GetElixirLevelTableDataByIDAndLevel(int id, int level);
	}
}
