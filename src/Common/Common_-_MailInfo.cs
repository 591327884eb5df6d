/*
 * Declares the mail categories and the mail record, which holds a unique ID, its type, an attached
 * reward and whether that reward can be gained.
 */
namespace Common
{
    public enum MailType
    {
        Unknown = -1,

        Event,
        System,
    }

    //--------------------------------------------//
    public interface MailInfo
    {
        int uniqueID { get; }
        Common.MailType mailType { get; }
        RewardInfo rewardInfo { get; }

        bool isGainableReward { get; }
    }
}
