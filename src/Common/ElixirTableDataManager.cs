/*
 * Lookup of elixir definitions by index or ID, plus an invalid-ID test.
 */
namespace Common
{
	public interface ElixirTableDataManager {
		int GetCountOfElixirTableData();
		ElixirTableData GetElixirTableDataByIndex(int index);
		ElixirTableData GetElixirTableDataByID(int id);
		bool IsInvalidElixirID(int elixir_id);
	}
}
