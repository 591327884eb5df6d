/*
 * Keeps one ranking record per RankingType in a list, in insertion order, and in a dictionary
 * keyed by type. A record is created the first time an update or a load meets its type. Each
 * update moves the current rank into the previous rank and raises onChangeRanking when a real
 * change is seen. Init does nothing, UnInit empties both collections, and save writes one JSON
 * object per record in list order.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Common
{
	//====================================================
	//外部参照用 AccountInfo
	//====================================================
	public class RankingInfoManagerImpl : AccountInfo<RankingInfoManager>, RankingInfoManager
	{
		public delegate void OnChangeRanking( RankingInfo ranking_info );

		//====================================================
		//イベント
		//====================================================
		public event OnChangeRanking onChangeRanking;

		//====================================================
		//メンバ変数
		//====================================================
		List<RankingInfoImpl>					info_list_		= new List<RankingInfoImpl>();				// 複数所有する場合はアクセス頻度が高い方のキーで保持
		Dictionary<RankingType,RankingInfoImpl>	info_dict_		= new Dictionary<RankingType,RankingInfoImpl>();	// RankingType をキー

		//====================================================
		//Accessor
		//====================================================
		public override AccountType accountType
		{
			get
			{
				return AccountType.Ranking;
			}
		}

		//====================================================
		//仮想関数
		//====================================================
		public override void Init()
		{
		}
		public override void UnInit()
		{
			foreach(RankingInfoImpl data in info_list_)
			{
				data.UnInit();
			}
			info_list_.Clear();
			info_dict_.Clear();
		}

		public override void MoveFrame()
		{
		}

		public int GetCountOfRankingInfo()
		{
			return info_list_.Count;
		}
		public RankingInfo GetRankingInfoByIndex( int index )
		{
			// An index at or past the end gives null. A negative index reaches the List indexer
			// and throws.
			if(index < info_list_.Count)
			{
				return info_list_[index];
			}
			return null;
		}
		public RankingInfo GetRankingInfoByType( RankingType ranking_type )
		{
			RankingInfoImpl find_info = null;
			if(true == info_dict_.TryGetValue(ranking_type,out find_info))
			{
				return find_info;
			}
			return null;
		}

		// ランキング情報の更新
		public RankingInfo UpdateRankingInfo( RankingType type, int ranking, double score )
		{
			RankingInfoImpl data = null;
			// A type seen for the first time gets a new record with ranking 0. This makes the
			// first update's previous rank 0.
			if(false == info_dict_.TryGetValue(type,out data))
			{
				data = new RankingInfoImpl();
				data.rankingType = type;
				data.Init();
				info_list_.Add(data);
				info_dict_.Add(data.rankingType,data);
			}

			// The old ranking must be copied before it is overwritten, or prevRanking would simply
			// equal the new value.
			data.prevRanking	= data.ranking;
			data.ranking		= ranking;
			data.score			= score;

			// On the first update for a type, prevRanking is 0, so no event fires. Going from rank
			// 5 to 3 sets prev 5 and ranking 3 and fires the event. Going from 3 to 3, or changing
			// only the score, fires nothing.
			if(0 != data.prevRanking && data.prevRanking != data.ranking && null != onChangeRanking)
			{
				onChangeRanking(data);
			}
			return data;
		}

		//====================================================
		//セーブ＆ロード
		//====================================================
		public override JsonData SaveToJsonData()
		{
			JsonData result = null;
			// Returns null when no ranking has been recorded yet, so nothing is saved.
			if(0 < info_list_.Count)
			{
				result = new JsonData();
				foreach(RankingInfoImpl data in info_list_)
				{
					result.Add(data.SaveToJsonData());
				}
			}
			return result;
		}

		public override bool LoadFromJsonData( JsonData jdata )
		{
			if(null == jdata)
			{
				return false;
			}
			// Loaded records are appended to what is already held. Each type must be unique and
			// not yet present, because Dictionary.Add throws ArgumentException on a duplicate key.
			for(int i = 0; i < jdata.Count; ++i)
			{
				RankingInfoImpl data = new RankingInfoImpl();
				data.Init();
				data.LoadFromJsonData(jdata[i]);
				info_list_.Add(data);
				info_dict_.Add(data.rankingType,data);
			}
			return true;
		}
	}
}
