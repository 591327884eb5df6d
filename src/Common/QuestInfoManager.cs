/*
 * Owns every quest group, reachable by position, group id or unlock item id, plus a separate list
 * of always-unlocked groups. Groups can be unlocked by item id or group id. It raises events when
 * a group locks or unlocks and when a quest completes; the delegate types for these events are
 * declared in QuestInfoManagerImpl.
 */
using System.Collections.Generic;

namespace Common
{
    public interface QuestInfoManager
    {
        event QuestInfoManagerImpl.OnLockQuestGroup onLockQuestGroup;
        event QuestInfoManagerImpl.OnUnlockQuestGroup onUnlockQuestGroup;
        event QuestInfoManagerImpl.OnCompleteQuest onCompleteQuest;

        int GetCountOfGroupData();
        QuestInfoGroup GetQuestInfoGroupByIndex(int index);
        QuestInfoGroup GetQuestInfoGroupByGroupID(int group_id);
        QuestInfoGroup GetQuestInfoGroupByUnlockItemID(int item_id);

        int GetCountOfAlwaysUnlockQuestInfoGroup();
        QuestInfoGroup GetAlwaysUnlockQuestInfoGroupByIndex(int index);

        /// <summary>
        /// The quest is addressed by its group id as well as its quest id, as is the reward list
        /// below.
        /// </summary>
        QuestInfo GetQuestInfoByQuestID(int quest_group_id, int quest_id);

        bool HasGainable();
        bool HasGainableOfAlwaysUnlockQuest();
        /// <summary>
        /// Progress is reported by quest type and a condition value, with a count that defaults to
        /// 1.
        /// </summary>
        void AchieveQuest(QuestType quest_type, int condition_value, int count = 1);

        bool UnlockQuestGroupByItemID(int item_id);
        bool UnlockQuestGroupByGroupID(int group_id);

        List<RewardInfo> GetQuestRewardListByQuestID(int quest_group_id, int quest_id);
    }
}
