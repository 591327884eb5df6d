/*
 * Lookup over attendance rows by index or by ID; IsInvalidAttendanceID tests an ID on its own,
 * without fetching a row.
 */
namespace Common
{
    public interface AttendanceTableDataManager {
        int GetCountOfAttendanceTableData();
        AttendanceTableData GetAttendanceTableDataByIndex(int index);
        AttendanceTableData GetAttendanceTableDataByID(int id);
        bool IsInvalidAttendanceID(int id);
    }
}
