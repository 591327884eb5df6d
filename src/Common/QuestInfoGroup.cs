/*
 * Live state of one quest group: its finish time, time left and expiry, unlock and completion
 * flags, and the quests it holds. Quests can be walked as a flat list by count then index, or by
 * category.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public interface QuestInfoGroup
    {
        int groupID { get; }

        DateTime finishTime { get; }
        TimeSpan remanigFinishTime { get; }
        bool isExpiredFinishTime { get; }

        bool isCompleteAll { get; }
        bool isAlwaysUnlock { get; }
        bool isUnlock { get; }

        QuestGroupTableData questGroupTableData { get; }

        int GetCountOfQuestInfo();
        QuestInfo GetQuestInfoByIndex(int index);
        QuestInfo GetQuestInfoByID(int quest_id);

        /// <summary>
        /// The category strings returned here are the keys for GetCountOfCategoryQuestInfo and
        /// GetQuestInfoByCategoryAndIndex, which walk one category by count then index.
        /// </summary>
        List<string> GetCategoryList();
        int GetCountOfCategoryQuestInfo(string category);
        QuestInfo GetQuestInfoByCategoryAndIndex(string category, int index);
        bool IsContainQuestInfoByQuestID(int shop_id);

        int GetCountOfComplete();
        int GetCountOfCompleteByCategory(string category);

        List<RewardInfo> GetQuestRewardListByQuestID(int quest_id);

        bool HasGainable();
        bool HasGainableBySubCategory(string sub_category);
    }
}
