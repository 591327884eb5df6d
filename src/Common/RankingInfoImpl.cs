/*
 * Holds one ranking record (its type, previous rank, current rank and score) through plain
 * accessors, and converts it to and from a JSON object. Init and UnInit do nothing.
 */
using LitJson;

namespace Common
{
	//====================================================
	//外部参照用 RankingInfo
	//====================================================
	public class RankingInfoImpl : RankingInfo
	{
		//====================================================
		//メンバ変数
		//====================================================
		private RankingType		ranking_type_	= RankingType.Unknown;
		private int				prev_ranking_	= 0;
		private int				ranking_		= 0;
		private double			score_			= 0L;

		//====================================================
		//Accessor
		//====================================================
		public RankingType rankingType
		{
			get
			{
				return ranking_type_;
			}
			set
			{
				ranking_type_	= value;
			}
		}

		public int prevRanking
		{
			get
			{
				return prev_ranking_;
			}
			set
			{
				prev_ranking_	= value;
			}
		}

		public int ranking
		{
			get
			{
				return ranking_;
			}
			set
			{
				ranking_		= value;
			}
		}

		public double score
		{
			get
			{
				return score_;
			}
			set
			{
				score_			= value;
			}
		}

		//====================================================
		//仮想関数
		//====================================================
		public void Init()
		{
		}

		public void UnInit()
		{
		}

		//====================================================
		//セーブ＆ロード
		//====================================================
		public JsonData SaveToJsonData()
		{
			JsonData json_data = new JsonData();
			json_data["ranking_type"]		= ranking_type_.ToString();
			json_data["prev_ranking"]		= prev_ranking_;
			json_data["ranking"]			= ranking_;
			// The score is written as text so the double value survives. LoadFromJsonData accepts
			// either that text or a plain JSON int.
			json_data["score"]				= score_.ToString();
			return json_data;
		}

		public bool LoadFromJsonData( JsonData jdata )
		{
			if(null == jdata)
			{
				return false;
			}
			// Each missing key leaves its field at the current value, so a partial object only
			// updates what it contains.
			if(null != jdata["ranking_type"])
			{
				ranking_type_	= ((string)jdata["ranking_type"]).ToRankingType();
			}
			if(null != jdata["prev_ranking"])
			{
				prev_ranking_	= (int)jdata["prev_ranking"];
			}
			if(null != jdata["ranking"])
			{
				ranking_		= (int)jdata["ranking"];
			}
			if(null != jdata["score"])
			{
				if( false == jdata["score"].IsInt )
				{
					score_			= ((string)jdata["score"]).ToDouble();
				}
				else
				{
					score_			= (int)jdata["score"];
				}
			}
			return true;
		}
	}
}
