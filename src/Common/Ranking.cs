/*
 * One user's entry in a ranking of a given type: user id and name, position and score.
 */
using UnityEngine;

namespace Common
{
    public interface Ranking
    {
        RankingType rankingType { get; }

        int userID { get; }
        string userName { get; }
        int ranking { get; }
        double score { get; }
    }
}
