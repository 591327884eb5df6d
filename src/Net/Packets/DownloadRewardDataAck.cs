/*
 * Answer holding the queued rewards; it adds nothing to RewardListAck.
 */
namespace Net.Packets
{
	public class DownloadRewardDataAck : RewardListAck
	{
	}
}
