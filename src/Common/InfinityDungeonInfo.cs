/*
 * Adds to DungeonInfo its infinity table row, a battle power figure and an unlock test.
 */
namespace Common
{
    //--------------------------------------------//
    public interface InfinityDungeonInfo : DungeonInfo
    {
        InfinityDungeonTableData infinityDungeonData { get; }
        double battlePower { get; }

        bool IsUnlock();
    }
}
