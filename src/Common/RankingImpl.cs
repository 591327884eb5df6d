using Net.Packets;

namespace Common
{

// 쯋퀛
public class RankingImpl : Ranking
{
	/// <summary>
	/// Holds one player's entry in one ranking type; fields start as Unknown, zero and empty until
	/// a group fills them from server data.
	/// </summary>
	public RankingImpl()
	{
	}

	// 쯋퀛 쨺 (state)
	public RankingType rankingType
	{
		get { return ranking_type_; }
		set { ranking_type_ = value; }
	}

	// 쯋퀛(//)
	public int userID
	{
		get { return user_id_; }
		set { user_id_ = value; }
	}

	// 쯋Ц
	public string userName
	{
		get { return user_name_; }
		set { user_name_ = value; }
	}

	// 쯋퀛 
	public int ranking
	{
		get { return ranking_; }
		set { ranking_ = value; }
	}

	// 쯋퀛 
	public double score
	{
		get { return score_; }
		set { score_ = value; }
	}

	private RankingType ranking_type_ = RankingType.Unknown; // 쯋퀛 쨺 (state)
	private int user_id_ = 0; // 쯋퀛(//)
	private string user_name_ = string.Empty; // 쯋
	private int ranking_ = 0; // 쯋퀛 
	/// <summary>
	/// Rank is derived from score by the owning group, so setting score alone leaves ranking stale
	/// until a refresh.
	/// </summary>
	private double score_ = 0d; // 쯋퀛 
}
}
