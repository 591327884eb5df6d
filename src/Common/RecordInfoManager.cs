/*
 * Keeps one value per RecordType. Recording applies a count to a record in the way that
 * RecordingOption selects.
 */
namespace Common
{
    public interface RecordInfoManager
    {
        int GetCountOfRecordInfo();
        RecordInfo GetRecordInfoByIndex(int index);

        RecordInfo GetRecordInfoByRecordType(RecordType type);
        int GetRecordValueByRecordType(RecordType type);

        void Recording(RecordType record_type, int count, RecordingOption option);
    }
}
