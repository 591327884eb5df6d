/*
 * Holds the mail list, with lookups by index, by UID and by mail type, and creates mail from a
 * type and a reward UID. It hands out rewards from one mail, or from all gainable mails, as
 * RewardInfo lists under a MailGainRewardOption.
 */
using System.Collections.Generic;

namespace Common
{
    //--------------------------------------------//
    public interface MailInfoManager
    {
        event MailInfoManagerImpl.OnGainedMail onGainedMail;
        
        bool HasMailInfo();
        bool HasMailInfoByMailType(Common.MailType mail_type);
        int GetCountOfMailInfo();
        MailInfo GetMailInfoByIndex(int index);
        MailInfo GetMailInfoByUID(int uid);

        int GetCountOfMalInfoByMailType(Common.MailType mail_type);
        MailInfo GetMailInfoByMailTypeAndIndex(Common.MailType mail_type, int index);

        MailInfo CreateMailInfo(Common.MailType mail_type, int reward_uid);
        List<RewardInfo> GetMailRewardByMailUID(int mail_uid, Common.MailGainRewardOption option);
        List<RewardInfo> GetMailRewardOfGainableAll(Common.MailGainRewardOption option);

        bool RemoveMailInfoByUID(int uid);
    }
}
