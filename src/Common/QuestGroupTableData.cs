/*
 * Table row for a quest group: its reset span and span value, the range of quest ids it covers,
 * the item that unlocks it, and display text.
 */
namespace Common
{
    public interface QuestGroupTableData
    {
        /// <summary>
        /// RESET_BY_04 takes the integer value of QuestSpanType.Daily, which is 1 because Unknown
        /// is -1 and None is 0.
        /// </summary>
        enum SpanType { RESET_BY_04 = (int)QuestSpanType.Daily }
        int groupID { get; }
        QuestSpanType spanType { get; }
        int spanValue { get; }
        int startQuestID { get; }
        int endQuestID { get; }

        int unlockItemID { get; }
        bool isShowPrgoress { get; }

        string name { get; }
        string description { get; }
        string iconPath { get; }
    }
}
