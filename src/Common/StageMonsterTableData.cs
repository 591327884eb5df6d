/*
 * A monster id list for one entry, read by position or drawn at random for a count, optionally
 * sorted.
 */
using System.Collections.Generic;

namespace Common
{
    public interface StageMonsterTableData
    {
        int id { get; }

        int GetCountOfMonsterID();
        int GetMonsterIDByIndex(int index);
        List<int> GetMonsterIDByRandom(int count, bool sort);
    }
}
