namespace InGame
{
    /// <summary>
    /// Strength of an attack; Strong breaks guard and invincibility.
    /// </summary>
    public enum AttackType
    {
        Normal,
        Strong,
    }
}
