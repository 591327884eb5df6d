/*
 * Sends the ranking's typeIndex, the user's name and the new score to the ranking server, along
 * with the session fields.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Updates the user's score of a ranking (ranking server).
	/// </summary>
	public class UpdateRankingScoreReq : Req
	{
		public int typeIndex { get; set; }
		public string userName { get; set; }
		public double score { get; set; }

		public override string webPage { get { return PacketKey.PAGE_UPDATE_RANKING_SCORE; } }

		public override Ack CreateAckInstance() { return new UpdateRankingScoreAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.TYPE_INDEX] = typeIndex;
			jdata[PacketKey.USER_NAME] = ToJsonString(userName);
			jdata[PacketKey.SCORE] = score;
			return jdata;
		}
	}
}
