namespace Net.Packets
{
	/// <summary>
	/// Downloads the rewards queued for the user (game server).
	/// </summary>
	public class DownloadRewardDataReq : Req
	{
		public override string webPage { get { return PacketKey.PAGE_DOWNLOAD_REWARD_DATA; } }

		public override Ack CreateAckInstance() { return new DownloadRewardDataAck(); }
	}
}
