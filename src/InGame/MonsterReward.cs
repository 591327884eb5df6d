namespace InGame
{
    /// <summary>
    /// A reward dropped by a dead monster.
    /// </summary>
    public interface MonsterReward
    {
    }
}
