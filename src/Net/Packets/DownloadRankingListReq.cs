/*
 * Sends the ranking's typeIndex, the user's name and the min..max row range to the ranking server,
 * on top of the session fields.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Downloads the rows min..max of a ranking (ranking server).
	/// </summary>
	public class DownloadRankingListReq : Req
	{
		public int typeIndex { get; set; }
		public string userName { get; set; }
		public int min { get; set; }
		public int max { get; set; }

		public override string webPage { get { return PacketKey.PAGE_DOWNLOAD_RANKING_LIST; } }

		public override Ack CreateAckInstance() { return new DownloadRankingListAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			// The same type_index key names the ranking in UpdateRankingScoreReq.
			jdata[PacketKey.TYPE_INDEX] = typeIndex;
			jdata[PacketKey.USER_NAME] = ToJsonString(userName);
			jdata[PacketKey.MIN] = min;
			jdata[PacketKey.MAX] = max;
			return jdata;
		}
	}
}
