/*
 * Looks up serial ad rows by position or id, and gives the row after a given id and the first row.
 * lastData and IsLastDataID expose the last row.
 */
namespace Common
{
    public interface SerialADTableDataManager
    {
        SerialADTableData lastData { get; }

        bool IsLastDataID(int reward_id);

        int GetCountOfSerialADTableData();
        SerialADTableData GetSerialADTableDataByIndex(int index);
        SerialADTableData GetSerialADTableDataByID(int id);
        SerialADTableData GetNextSerialADTableDataByID(int id);
        SerialADTableData GetFirstSerialADTableData();

        bool IsInvalidSerialADID(int reward_id);
    }
}
