namespace InGame
{
    /// <summary>
    /// A live hitbox created by an actor's attack.
    /// </summary>
    public interface Attack
    {
        int uniqueID { get; set; }
        Actor owner { get; set; }
    }
}
