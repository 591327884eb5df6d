namespace Net.Packets
{
	/// <summary>
	/// One row of a downloaded ranking.
	/// </summary>
	public class RankingData
	{
		public int userID { get; set; }
		public string userName { get; set; }
		public double userScore { get; set; }
	}
}
