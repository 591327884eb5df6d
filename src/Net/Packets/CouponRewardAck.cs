/*
 * Answer to a coupon use; it adds nothing to RewardListAck.
 */
namespace Net.Packets
{
	public class CouponRewardAck : RewardListAck
	{
	}
}
