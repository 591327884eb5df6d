namespace InGame
{
    /// <summary>
    /// A pooled effect played for an actor.
    /// </summary>
    public interface Effect
    {
        int uniqueID { get; set; }
    }
}
