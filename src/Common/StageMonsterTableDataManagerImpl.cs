/*
 * Loads the StageMonster table, where several XML rows can share one id. Rows with the same id are
 * merged into a single StageMonsterTableDataImpl, and each row adds its monster_id repeated
 * monster_count times. Entries are kept in first-seen order and by id, and lookups return null
 * when nothing matches.
 */
namespace Common
{   // namespace Common started

using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Utility;

public class StageMonsterTableDataManagerImpl : 
    GameTable<StageMonsterTableDataManger>,
    StageMonsterTableDataManger
{   // class StageMonsterTableDataManagerImpl started
    public override GameTableType[] types{
        get{ return new GameTableType[] { GameTableType.StageMonster }; }
    }


    private List<StageMonsterTableDataImpl> data_list_ = new List<StageMonsterTableDataImpl>();
    private Dictionary<int, StageMonsterTableDataImpl> data_dict_ = new Dictionary<int, StageMonsterTableDataImpl>();

    public int GetCountOfStageMonsterTableData(){
        return this.data_list_.Count;
    }

    public StageMonsterTableData GetStageMonsterTableDataByIndex(int index){
        if(index < this.data_list_.Count){
            return this.data_list_[index];
        }

        return null;
    }

    public StageMonsterTableData GetStageMonsterTableDataByID(int id){
        StageMonsterTableDataImpl data = null;
        if(this.data_dict_.TryGetValue(id, out data)){
            return data;
        }

        return null;
    }


    public override void ParseItem(int index, XmlReader reader)
    {   // ParseItem started
        var id_attr = reader.GetAttribute("id");
        var monster_id_attr = reader.GetAttribute("monster_id");
        var monster_count_attr = reader.GetAttribute("monster_count");

        StageMonsterTableDataImpl item = null;
        // The first row for an id creates the entry; later rows with the same id reuse it.
        if(false == this.data_dict_.TryGetValue(id_attr.ToInt(), out item)){
            item = new StageMonsterTableDataImpl();
            item.id = id_attr.ToInt();

            this.data_dict_.Add(id_attr.ToInt(), item);
            this.data_list_.Add(item);
        }

        // For example, rows (id 3, monster 10, count 2) and (id 3, monster 11, count 1) give entry
        // 3 the pool [10,10,11].
        item.AddMonsterData(new Tuple<int, int>(monster_id_attr.ToInt(), monster_count_attr.ToInt()));
    }   // ParseItem ended
}   // class StageMonsterTableDataManagerImpl ended
}   // namespace Common ended
