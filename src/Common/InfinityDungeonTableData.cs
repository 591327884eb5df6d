/*
 * Adds to DungeonTableData a battle power, an unlock dungeon ID, a first-clear reward ID and a
 * ticket count.
 */
namespace Common
{
    //--------------------------------------------//
    public interface InfinityDungeonTableData : DungeonTableData 
    {
        double battlePower { get; }
       
        int unlockDungeonID { get; }
        int firstClearRewardID { get; }

        int ticketCount { get; }
    }
}
