/*
 * Holds the rankings for one ranking type in two collections that share the same RankingImpl
 * objects: a list kept in rank order and a dictionary keyed by user id. LoadFromServerData merges
 * server entries into both, and UpdateRankScore changes the score of a user who is already
 * present. After either change, RefreshRank re-sorts the list and renumbers the ranks.
 */
using System;
using System.Collections.Generic;
using Net.Packets;

namespace Common
{

// 쯋 
public class RankingGroupImpl : RankingGroup
{
	public RankingGroupImpl()
	{
	}

	// 쯋퀛 쨺 (state)
	public RankingType rankingType
	{
		get { return ranking_type_; }
		set { ranking_type_ = value; }
	}

	public void Init()
	{
	}

	public void UnInit()
	{
		// Both collections are cleared together so the list and the dictionary never disagree.
		ranking_list_.Clear();
		ranking_dict_.Clear();
	}

	// 쯋 
	public int GetCountOfRanking()
	{
		return ranking_list_.Count;
	}

	// 쯋 <ε>
	public Ranking GetRankingByIndex(int index)
	{
		if (index < ranking_list_.Count)
		{
			return ranking_list_[index];
		}

		return null;
	}

	// 쯋 <ε>
	public Ranking GetRankingByUserID(int user_id)
	{
		RankingImpl ranking = null;
		if (ranking_dict_.TryGetValue(user_id, out ranking))
		{
			return ranking;
		}

		return null;
	}

	// 쯋 
	public void UpdateRankScore(int user_id, double score)
	{
		RankingImpl temp_ranking = null;
		if (false == ranking_dict_.TryGetValue(user_id, out temp_ranking))
		{
			// Unknown users are ignored here; only LoadFromServerData adds entries.
			return;
		}

		temp_ranking.score = score;
		RefreshRank();
	}

	public void RefreshRank()
	{
		// Comparing rhs to lhs sorts scores from highest to lowest. List.Sort is not stable, so
		// tied scores can come out in any order.
		ranking_list_.Sort(delegate (RankingImpl lhs, RankingImpl rhs)
		{
			return rhs.score.CompareTo(lhs.score);
		});
		
		for (int i = 0; i < ranking_list_.Count; ++i)
		{
			// Ranks are 1-based positions, and ties still get distinct numbers. For example,
			// scores 10, 30, 30 become ranks 1 and 2 for the two 30s and rank 3 for the 10.
			ranking_list_[i].ranking = i + 1;
		}
	}

	public void LoadFromServerData(DownloadRankingListAck ack)
	{
		foreach (var temp in ack.rankingDataList)
		{
			RankingImpl temp_ranking = null;
			if (false == ranking_dict_.TryGetValue(temp.userID, out temp_ranking))
			{
				temp_ranking = new RankingImpl();
				temp_ranking.userID = temp.userID;

				// The same object goes into both collections, so a score change found through the
				// dictionary also shows in the list.
				ranking_dict_.Add(temp_ranking.userID, temp_ranking);
				ranking_list_.Add(temp_ranking);
			}

			temp_ranking.rankingType = this.rankingType;
			temp_ranking.userName = temp.userName;
			temp_ranking.score = temp.userScore;
			temp_ranking.ranking = 0;
		}

		RefreshRank();
	}

	private RankingType ranking_type_ = RankingType.Unknown; // 쯋퀛 쨺 (state)
	private List<RankingImpl> ranking_list_ = new List<RankingImpl>(); // 쯋퀛 
	private Dictionary<int, RankingImpl> ranking_dict_ = new Dictionary<int, RankingImpl>(); // <ε><쯋>
}
}
