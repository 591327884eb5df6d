namespace InGame
{
    /// <summary>
    /// What a touch on the game page does: scroll the camera or retarget.
    /// </summary>
    public enum TouchEventType
    {
        Scroll,
        Targeting,
    }
}
