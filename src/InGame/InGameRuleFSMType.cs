namespace InGame
{
    /// <summary>
    /// States of InGameRule's state machine (State.Type is the integer value). None is no state.
    /// </summary>
    public enum InGameRuleFSMType
    {
        None = -1,

        Ready,
        Play,
        Result,
        TutorialPlay,
        TutorialResult,
    }
}
