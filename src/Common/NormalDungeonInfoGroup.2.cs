/*
 * A group of normal dungeon entries, reachable by position or id. It can also step to the dungeon
 * after a given id or after the selected one.
 */
namespace Common
{
    public interface NormalDungeonInfoGroup : DungeonInfoGroup
    {
        int GetCountOfNormalDungeonInfo();
        NormalDungeonInfo GetNormalDungeonInfoByIndex(int index);
        NormalDungeonInfo GetNormalDungeonInfoByID(int id);
        NormalDungeonInfo GetNextNormalDungeonInfoByID(int id);
        NormalDungeonInfo GetNextNormalDungeonInfoBySelectedDungeon();
    }
}
