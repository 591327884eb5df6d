/*
 * Looks up stage rows by position or id, gives the first row or the row after a stage id, lists
 * rows between two stage ids, and checks an id with IsInvalidStageID.
 */
using System.Collections.Generic;

namespace Common
{
    public interface StageTableDataManager
    {
        int GetCountOfStageTableData();
        StageTableData GetStageTableDataByIndex(int index);
        StageTableData GetStageTableDataByID(int id);

        StageTableData GetStageTableDataOfFirst();
        StageTableData GetNextStageTableDataByStageID(int stage_id);

        List<StageTableData> GetStageTableDataListByRange(int start_stage_id, int end_stage_id);

        bool IsInvalidStageID(int stage_id);
    }
}
