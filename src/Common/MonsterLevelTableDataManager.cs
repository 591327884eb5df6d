/*
 * Lists monster level data groups, reachable by position in the table or by group id.
 */
namespace Common
{
    public interface MonsterLevelTableDataManager
    {
        int GetCountOfMonsterLevelTableDataGroup();
        MonsterLevelTableDataGroup GetMonsterLevelTableDataGroupByIndex(int index);
        MonsterLevelTableDataGroup GetMonsterLevelTableDataGroupByID(int id);
    }
}
