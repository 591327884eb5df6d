/*
 * Attendance list contract: entries by index, one selected entry, a wait deadline with its
 * remaining time and expiry flag, a gainable check and the full reward list.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public interface AttendanceInfoManager {
        event AttendanceInfoManagerImpl.OnAttendance onAttendance;
        AttendanceInfo selectedInfo {get;}
        DateTime waitFinishTime {get;}
        TimeSpan remainingWaitTime {get;}
        bool isExpriedWaitTime {get;}

        int GetCountOfAttendanceInfo();
        AttendanceInfo GetAttendanceInfoByIndex(int index);
        bool HasGainable();
        List<RewardInfo> GetAttendanceRewardList();
    }
}
