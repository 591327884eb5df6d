/*
 * A tutorial dungeon entry that extends DungeonInfo with its tutorial table row.
 */
namespace Common
{
    public interface TutorialDungeonInfo : DungeonInfo
    {
        TutorialDungeonTableData tutorialDungeonData { get; }
    }
}
