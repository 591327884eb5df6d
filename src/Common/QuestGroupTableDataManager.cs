/*
 * Looks up quest group rows by position in the table or by group id.
 */
namespace Common
{
    public interface QuestGroupTableDataManager
    {
        int GetCountOfQuestGroupTableData();
        QuestGroupTableData GetQuestGroupTableDataByIndex(int index);
        QuestGroupTableData GetQuestGroupTableDataByGroupID(int group_id);
    }
}
