/*
 * Defines scene values with Unknown at -1, so InGame is 0 and CI is 1.
 */
namespace OutGame.FSM
{
	public enum SceneType
	{
		Unknown = -1,
		InGame,
		CI
	}
}
