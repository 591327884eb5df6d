/*
 * Holds serial ad entries with one selectedInfo. SelectNextSerialAD moves that selection, and
 * onExpiredWaitTime uses a delegate declared in SerialADInfoManagerImpl.
 */
using System.Collections.Generic;

namespace Common
{
    public interface SerialADInfoManager
    {
        event SerialADInfoManagerImpl.OnExpiredWaitTime onExpiredWaitTime;

        SerialADInfo selectedInfo { get; }

        int GetCountOfSerialADInfo();
        SerialADInfo GetSerialADInfoByIndex(int index);
        SerialADInfo GetSerialADInfoByID(int serial_ad_id);
        List<RewardInfo> GetSerialADRewardListByID(int serial_ad_id);

        void SelectNextSerialAD();
    }
}
