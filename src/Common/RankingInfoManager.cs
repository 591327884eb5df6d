/*
 * Holds ranking info per type. UpdateRankingInfo takes a new position and score and returns an
 * entry, and onChangeRanking uses a delegate type declared in RankingInfoManagerImpl.
 */
namespace Common
{
    public interface RankingInfoManager
    {
        event RankingInfoManagerImpl.OnChangeRanking onChangeRanking;

        int GetCountOfRankingInfo();
        RankingInfo GetRankingInfoByIndex(int index);
        RankingInfo GetRankingInfoByType(RankingType ranking_type);

        RankingInfo UpdateRankingInfo(RankingType type, int ranking, double score);
    }
}
