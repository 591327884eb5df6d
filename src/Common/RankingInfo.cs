/*
 * A standing for one ranking type, with the previous and current position and the score.
 */
using UnityEngine;

namespace Common
{
    public interface RankingInfo
    {
        RankingType rankingType { get; }

        int prevRanking { get; }
        int ranking { get; }
        double score { get; }
    }
}
