/*
 * Reads the rank and score the server returns after an update, using the rank key rather than
 * ranking.
 */
using LitJson;

namespace Net.Packets
{
	public class UpdateRankingScoreAck : Ack
	{
		public int rank { get; set; }
		public double score { get; set; }

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			rank = ToInt(jdata[PacketKey.RANK]);
			score = ToDouble(jdata[PacketKey.SCORE]);
		}
	}
}
