/*
 * Read-only view of one attendance entry: its table row, its reward and three flags for unlocked,
 * reward gained and selected.
 */
namespace Common
{
    public interface AttendanceInfo {
        int attendanceID {get;}
        bool isUnlock {get;}
        bool isGainedReward {get;}
        bool isSelected {get;}
        RewardData rewardData {get;}
        string name {get;}
        AttendanceTableData attendanceTableData {get;}
    }
}
