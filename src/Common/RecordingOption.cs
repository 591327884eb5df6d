/*
 * Tells RecordInfoManager.Recording whether a count is added to the stored value or replaces it.
 */
namespace Common
{
    public enum RecordingOption
    {
        Accumulate,     // 누적시킨다.
        Overlay,        // 덮어씌운다.
    }
}
