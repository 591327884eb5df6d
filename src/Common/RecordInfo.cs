/*
 * A stored int value for one RecordType, such as a login count or a coin amount.
 */
namespace Common
{
    public interface RecordInfo
    {
        RecordType recordType { get; }
        int value { get; }
    }
}
