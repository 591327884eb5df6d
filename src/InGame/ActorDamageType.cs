namespace InGame
{
    /// <summary>
    /// How a hit landed.
    /// </summary>
    public enum ActorDamageType
    {
        Normal,
        Critical,
        Miss,
        Defence,
        Invincible,
    }
}
