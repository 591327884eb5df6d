namespace InGame
{
    /// <summary>
    /// Spawn group ids of the map. Monster zone n of a stage uses group Monster1 + n.
    /// </summary>
    public enum ActorSpawnGroupID
    {
        Monster1 = 0,
    }
}
