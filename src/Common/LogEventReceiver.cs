namespace Common
{
    /// <summary>
    /// Subscribes to the account events on Init and unsubscribes on UnInit.
    /// </summary>
    public interface LogEventReceiver
    {
        void Init();
        void UnInit();
    }
}
