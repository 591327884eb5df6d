namespace InGame
{
    /// <summary>
    /// Kind of actor. Player and Monster equal the collider tags that ToActorType parses; All is
    /// the filter that matches any actor.
    /// </summary>
    public enum ActorType
    {
        Unknown,
        Player,
        Monster,
        All,
    }
}
