/*
 * Live state of one quest: its progress count against the maximum, an achieve rate, and flags for
 * achieved, exposable, complete, reward gained, expired and showable, backed by its table row.
 */
namespace Common
{
    public interface QuestInfo
    {
        int questID { get; }
        int questGroupID { get; }
        QuestType questType { get; }
        string category { get; }
        int achieveCount { get; }
        int achieveMaxCount { get; }
        float achieveRate { get; }
        bool isAchieved { get; }
        bool isExposable { get; }
        bool isComplete { get; }
        bool isGainedReward { get; }
        bool isExpire { get; }
        bool isShowable { get; }

        QuestTableData questTableData { get; }
    }
}
