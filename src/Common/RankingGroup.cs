/*
 * A collection of rankings, reachable by position or by user id.
 */
namespace Common
{
    public interface RankingGroup
    {
        int GetCountOfRanking();
        Ranking GetRankingByIndex(int index);
        Ranking GetRankingByUserID(int user_id);
    }
}
