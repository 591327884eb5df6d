/*
 * Table row for one quest: its type, target count and condition value, the level and id that make
 * it exposable, display text and icon, and its reward data read by count then index.
 */
namespace Common
{
    public interface QuestTableData
    {
        int questID { get; }
        string category { get; }
        QuestType questType { get; }

        int achieveCount { get; }
        int conditionValue { get; }

        int exposableLevel { get; }
        int exposableID { get; }

        bool isShowAfterExpire { get; }

        string name { get; }
        string description { get; }
        string iconPath { get; }
        UnityEngine.Texture iconTexture { get; }

        int GetCountOfRewardData();
        RewardData GetRewardDataByIndex(int index);
    }
}
