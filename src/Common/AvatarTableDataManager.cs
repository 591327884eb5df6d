/*
 * Lookup of avatar definitions by index or by avatar ID.
 */
namespace Common {	
	public interface AvatarTableDataManager {
		int GetCountOfAvatarTableData();

		AvatarTableData GetAvatarTableDataByIndex(int index);
		AvatarTableData GetAvatarTableDataByID(int id);
	}
}
