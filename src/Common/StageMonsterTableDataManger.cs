/*
 * Looks up stage monster rows by position or id.
 */
namespace Common
{
    public interface StageMonsterTableDataManger
    {
        int GetCountOfStageMonsterTableData();
        StageMonsterTableData GetStageMonsterTableDataByIndex(int index);
        StageMonsterTableData GetStageMonsterTableDataByID(int id);
    }
}
