/*
 * Frame rate choices; Frame_30 is 0 and so the default value, and Max is 2.
 */
namespace Common
{
    public enum FrameRateType
    {
        Frame_30,
        Frame_60,

        Max
    }
}
