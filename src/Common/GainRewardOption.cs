/*
 * SendMailIfCantCreateItem is 0, so it is this enum's default value.
 */
namespace Common
{
    public enum GainRewardOption
    {
        SendMailIfCantCreateItem,
        NoSendMailIfCantCreateItem
    }
}
