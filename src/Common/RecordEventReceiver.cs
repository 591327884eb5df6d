namespace Common
{
    /// <summary>
    /// Receives the account events.
    /// </summary>
    public interface RecordEventReceiver
    {
    }
}
