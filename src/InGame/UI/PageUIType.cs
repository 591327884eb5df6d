/*
 * Pages of the in-game UI; Game is the only one.
 */
namespace InGame.UI
{
    public enum PageUIType
    {
        Game,
    }
}
