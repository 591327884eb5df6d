namespace Common.UI
{
    /// <summary>
    /// Listener handed to a page when it is shown (PageUIManager.ShowPage). Each page casts it to
    /// its own listener interface, which extends this one.
    /// </summary>
    public interface PageEventListener
    {
    }
}
