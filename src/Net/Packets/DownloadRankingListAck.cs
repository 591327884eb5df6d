/*
 * Reads a ranking page: the user's own place and score, then one RankingData per list entry, in
 * the order the server sent them.
 */
using System.Collections.Generic;
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// ranking is the user's 0-based place, negative when the user is not ranked.
	/// </summary>
	public class DownloadRankingListAck : Ack
	{
		public int ranking { get; set; }
		public double score { get; set; }
		public List<RankingData> rankingDataList { get; set; }

		public DownloadRankingListAck()
		{
			// With -1, an ack that was never loaded reads as unranked until LoadFromJsonData
			// overwrites it.
			ranking = -1;
			rankingDataList = new List<RankingData>();
		}

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			ranking = ToInt(jdata[PacketKey.RANKING]);
			score = ToDouble(jdata[PacketKey.SCORE]);

			// Because the list is cleared first, loading a second answer into the same ack
			// replaces the rows instead of appending to them.
			rankingDataList.Clear();
			JsonData list = jdata[PacketKey.RANKING_DATA_LIST];
			for (int i = 0; i < list.Count; ++i)
			{
				RankingData data = new RankingData();
				data.userID = ToInt(list[i][PacketKey.USER_ID]);
				data.userName = ToText(list[i][PacketKey.USER_NAME]);
				data.userScore = ToDouble(list[i][PacketKey.USER_SCORE]);
				rankingDataList.Add(data);
			}
		}
	}
}
