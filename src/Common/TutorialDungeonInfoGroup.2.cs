/*
 * Marks a dungeon info group as the tutorial's, adding no members.
 */
namespace Common
{
	public interface TutorialDungeonInfoGroup : DungeonInfoGroup
	{
	}
}
