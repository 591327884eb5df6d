/*
 * Both names equal 0, so they cannot be told apart and cannot both be case labels in one switch.
 */
namespace Common
{
    public enum MailGainRewardOption
    {
        RemoveAfterGainReward,
        UseRewardMailAllGain = RemoveAfterGainReward,
    }
}
