namespace InGame
{
    /// <summary>
    /// Health potion.
    /// </summary>
    public interface HpPotion : Potion
    {
    }
}
