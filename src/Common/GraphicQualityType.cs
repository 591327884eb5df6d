/*
 * Low is 0 and so the default value; there is no Max or Unknown entry.
 */
namespace Common
{
    public enum GraphicQualityType
    {
        Low,
        Middle,
        High,
    }
}
