/*
 * Singleton that owns one RankingGroupImpl per RankingType, kept both in a list in creation order
 * and in a type-keyed dictionary. LoadFromServerData creates a group the first time a type
 * arrives. UpdateRankScore only forwards to a group that already exists.
 */
using System;
using System.Collections.Generic;
using Utility;
using Net.Packets;

namespace Common
{

// 쯋 
public class RankingManager : MonoSingleton<RankingManager>
{
	public RankingManager()
	{
	}

	public void Init()
	{
	}

	public void UnInit()
	{
		foreach (var temp in group_list_)
		{
			// Each group empties its own collections before the manager drops its references.
			temp.UnInit();
		}
		
		group_list_.Clear();
		group_dict_.Clear();
	}
	
	// 쯋 ׷ 
	public int GetCountOfRankingGroup()
	{
		return group_list_.Count;
	}

	// 쯋 ׷ <ε>
	public RankingGroup GetRankingGroupByIndex(int index)
	{
		if (index < group_list_.Count)
		{
			return group_list_[index];
		}

		return null;
	}

	// 쯋 ׷ <쟻>
	public RankingGroup GetRankingGroupByType(RankingType type)
	{
		RankingGroupImpl group = null;
		if (group_dict_.TryGetValue(type, out group))
		{
			return group;
		}

		return null;
	}

	// 쯋 
	public void UpdateRankScore(RankingType type, int user_id, double score)
	{
		RankingGroupImpl group = null;
		if (group_dict_.TryGetValue(type, out group))
		{
			group.UpdateRankScore(user_id, score);
		}
	}

	public void LoadFromServerData(RankingType type, DownloadRankingListAck ack)
	{
		RankingGroupImpl group = null;
		if (false == group_dict_.TryGetValue(type, out group))
		{
			group = new RankingGroupImpl();
			group.rankingType = type;

			group_dict_.Add(group.rankingType, group);
			group_list_.Add(group);
		}

		// The group merges the new data. Users loaded earlier but missing from this ack stay in
		// the group.
		group.LoadFromServerData(ack);
	}

	public override void ResetSingleton()
	{
	}

	private List<RankingGroupImpl> group_list_ = new List<RankingGroupImpl>(); // 쯋퀛 ׷ 
	private Dictionary<RankingType, RankingGroupImpl> group_dict_ = new Dictionary<RankingType, RankingGroupImpl>(); // 쯋퀛 ׷ <쯋퀛 쨺 (state), 쯋 ׷>

}
}
