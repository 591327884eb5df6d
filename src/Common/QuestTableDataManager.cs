/*
 * Looks up quest rows by position or id, gathers the rows between a start quest id and an end
 * quest id, and checks an id with IsInvalidQuestID.
 */
using System.Collections.Generic;

namespace Common
{
    public interface QuestTableDataManager
    {
        int GetCountOfQuestTableData();
        QuestTableData GetQuestTableDataByIndex(int index);
        QuestTableData GetQuestTableDataByID(int quest_id);

        List<QuestTableData> GetQuestTableDataListByRange(int start_quset_id, int end_quest_id);

        bool IsInvalidQuestID(int quest_id);
    }
}
