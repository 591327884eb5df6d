/*
 * Pool of monster ids for one stage-monster id. Each monster id appears as many times as its
 * count, so a random draw favours ids with larger counts.
 */
namespace Common
{   // namespace Common started

using System.Collections.Generic;
using UnityEngine;
using Utility;

public class StageMonsterTableDataImpl:
    StageMonsterTableData
{   // class StageMonsterTableDataImpl started
    private int id_ = 0;
    private List<int> monster_id_list_ = new List<int>();
    
    public int id{
        get{ return this.id_; }
        set{ this.id_ = value; }
    }

    public int GetCountOfMonsterID(){
        return this.monster_id_list_.Count;
    }

    public int GetMonsterIDByIndex(int index){
        if(index < this.monster_id_list_.Count){
            return this.monster_id_list_[index];
        }

        return 0;
    }

    /// <summary>
    /// Copies and shuffles the pool, then keeps the first count entries. For example, pool [7,7,9]
    /// with count 2 keeps two of the shuffled entries, such as [7,9] or [7,7]. A count larger than
    /// the pool returns the whole shuffled pool. With sort set, the result is ordered from largest
    /// to smallest id.
    /// </summary>
    public List<int> GetMonsterIDByRandom(int count, bool sort){
        if(count == 0){
            return new List<int>();
        }

        var id_list = new List<int>(this.monster_id_list_);
        id_list.Shuffle();
        id_list.RemoveRange(Mathf.Min(id_list.Count, count), Mathf.Max(0, id_list.Count - count));

        if(sort){
            id_list.Sort((int lhs, int rhs) => { return rhs.CompareTo(lhs);});
        }

        return id_list;
    }

    public void AddMonsterData(Tuple<int, int> value)
    {   // AddMonsterData started
        // Item1 is the monster id and Item2 is how many copies to add; a count of zero or less
        // adds nothing.
        for(int i = 0; i < value.Item2; ++i){
            this.monster_id_list_.Add(value.Item1);
        }
    }   // AddMonsterData ended
}   // class StageMonsterTableDataImpl ended
}   // namespace Common ended
