/*
 * One attendance row: its ID, its display name and the reward it grants.
 */
namespace Common
{
    public interface AttendanceTableData {
        int attendanceID {get;}
        string name {get;}
        RewardData rewardData {get;}
    }
}
