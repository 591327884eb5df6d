namespace InGame
{
    /// <summary>
    /// Index of a spawn point within its group.
    /// </summary>
    public enum ActorSpawnPointIndex
    {
        Player = 0,
    }
}
