namespace Common
{
    /// <summary>
    /// Ad networks, as flags: Show(ADType.All) picks every ad whose adType is in the set.
    /// </summary>
    [System.Flags]
    public enum ADType
    {
        None = 0,
        UnityAds = 1,
        AdColony = 2,
        All = UnityAds | AdColony,
    }
}
