/*
 * Table row for a normal dungeon, adding an unlock level, an unlock dungeon id and a level check.
 */
namespace Common
{
    public interface NormalDungeonTableData : DungeonTableData
    {
        int unlockLevel { get; }
        int unlockDungeonID { get; }

        bool IsUnlockLevel(int level);
    }
}
