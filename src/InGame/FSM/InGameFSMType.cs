namespace InGame.FSM
{
    /// <summary>
    /// States of InGameFSM's state machine (State.Type is the integer value).
    /// </summary>
    public enum InGameFSMType
    {
        Ready,
        Play,
        Result,
    }
}
