namespace Common
{
    /// <summary>
    /// Subscribes to the account events on Init and unsubscribes on UnInit.
    /// </summary>
    public interface QuestEventReceiver
    {
        void Init();
        void UnInit();
    }
}
