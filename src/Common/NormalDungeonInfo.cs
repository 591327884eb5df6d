/*
 * A normal dungeon entry that extends DungeonInfo with its table row and an unlock level test.
 */
namespace Common
{
    public interface NormalDungeonInfo : DungeonInfo
    {
        NormalDungeonTableData normalDungeonData { get; }

        int unlockLevel { get; }
        bool IsUnlock(int level);
    }
}
