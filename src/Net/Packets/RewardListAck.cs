/*
 * Reads an answer's reward list into RewardData pairs of item id and count, after the base reads
 * errorType; the list is made once and refilled on each load.
 */
using System.Collections.Generic;
using LitJson;
using Common;

namespace Net.Packets
{
	/// <summary>An answer that hands rewards over: the coupon and the reward-data download.</summary>
	public abstract class RewardListAck : Ack
	{
		public List<RewardData> rewardList { get; set; }

		protected RewardListAck()
		{
			rewardList = new List<RewardData>();
		}

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			// Clearing first means a second load replaces the earlier rewards instead of adding to
			// them.
			rewardList.Clear();
			JsonData list = jdata[PacketKey.REWARD_LIST];
			for (int i = 0; i < list.Count; ++i)
				rewardList.Add(new RewardData(ToInt(list[i][PacketKey.ITEM_ID]), ToLong(list[i][PacketKey.COUNT])));
		}
	}
}
