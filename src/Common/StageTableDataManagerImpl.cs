/*
 * Loads the Stage table into a list, in file order, and a dictionary keyed by stage id. Stage
 * order comes from file position: the first stage is the first row, the next stage is the
 * following row, and a range is a contiguous slice between two stage ids. Each row also reads
 * ZONE_COUNT pairs of zone monster group and count columns.
 */
namespace Common
{   // namespace Common started

using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Utility;

public class StageTableDataManagerImpl : 
    GameTable<StageTableDataManager>,
    StageTableDataManager
{   // class StageTableDataManagerImpl started
    /// <summary>
    /// Number of zone column pairs read per row, from zone_monster_group_id_1/zone_monster_count_1
    /// through _10. Every stage receives exactly this many pairs, whichever columns are actually
    /// present.
    /// </summary>
    private readonly int ZONE_COUNT = 10;
    
    public override GameTableType[] types{
        get{ return new GameTableType[] { GameTableType.Stage }; }
    }


    private List<StageTableDataImpl> data_list_ = new List<StageTableDataImpl>();
    private Dictionary<int, StageTableDataImpl> data_dict_ = new Dictionary<int, StageTableDataImpl>();

    public int GetCountOfStageTableData(){
        return this.data_list_.Count;
    }

    public StageTableData GetStageTableDataByIndex(int index){
        if(index < this.data_list_.Count){
            return this.data_list_[index];
        }

        return null;
    }

    public StageTableData GetStageTableDataByID(int id){
        StageTableDataImpl data = null;
        if(this.data_dict_.TryGetValue(id, out data)){
            return data;
        }

        return null;
    }

    public StageTableData GetStageTableDataOfFirst(){
        return this.GetStageTableDataByIndex(0);
    }

    /// <summary>
    /// "Next" means the following row in file order, not stage id + 1. An unknown id or the last
    /// stage returns null.
    /// </summary>
    public StageTableData GetNextStageTableDataByStageID(int stage_id){
        StageTableDataImpl item = null;
        if(this.data_dict_.TryGetValue(stage_id, out item)){
            var index = this.data_list_.IndexOf(item);
            if((++index) < this.data_list_.Count){
                return this.data_list_[index];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the rows from the start stage to the end stage, both included, by file position. For
    /// example, ids found at positions 2 and 5 give 4 rows. If either id is missing the result is
    /// null. The end stage is expected to sit at or after the start stage in the file.
    /// </summary>
    public List<StageTableData> GetStageTableDataListByRange(int start_stage_id, int end_stage_id){
        var start_index = this.data_list_.FindIndex((StageTableDataImpl v) => { return v.stageID == start_stage_id; });
        var end_index = this.data_list_.FindIndex((StageTableDataImpl v) => { return v.stageID == end_stage_id; });
        if(start_index != -1 && end_index != -1){
            return (this.data_list_.GetRange(start_index, (end_index - start_index) + 1).ConvertAll((StageTableDataImpl v) => { return v as StageTableData; }));
        }

        return null;
    }

    public bool IsInvalidStageID(int stage_id){
        StageTableDataImpl item = null;
        if(this.data_dict_.TryGetValue(stage_id, out item)){
            return false;
        }

        return true;
    }

    public override void ParseItem(int index, XmlReader reader)
    {   // ParseItem started
        var stage_id_attr = reader.GetAttribute("stage_id");
        var scene_name_attr = reader.GetAttribute("scene_name");
        var start_spawn_group_id_attr = reader.GetAttribute("start_spawn_group_id");
        var end_spawn_group_id_attr = reader.GetAttribute("end_spawn_group_id");
        var name_attr = reader.GetAttribute("name");
        var reward_table_id_attr = reader.GetAttribute("reward_table_id");
        var monster_level_attr = reader.GetAttribute("monster_level");

        List<Tuple<int, int>> zone_data_list = new List<Tuple<int, int>>();
        for(int i = 0; i < this.ZONE_COUNT; ++i){
            var monster_group_id_attr = reader.GetAttribute(string.Format("zone_monster_group_id_{0}", i + 1));
            var monster_count_attr = reader.GetAttribute(string.Format("zone_monster_count_{0}", i + 1));
            zone_data_list.Add(new Tuple<int, int>(monster_group_id_attr.ToInt(), monster_count_attr.ToInt()));
        }

        StageTableDataImpl item = new StageTableDataImpl();
        item.stageID = stage_id_attr.ToInt();
        item.sceneName = scene_name_attr;
        item.startPlayerSpawnGroupID = start_spawn_group_id_attr.ToInt();
        item.endPlayerSpawnGroupID = end_spawn_group_id_attr.ToInt();
        item.name = name_attr;
        item.rewardID = reward_table_id_attr.ToInt();
        item.monsterLevel = monster_level_attr.ToInt();
        item.SetZoneDataList(zone_data_list);

        // A duplicate stage_id makes Dictionary.Add throw before the list add, so the list and the
        // dictionary stay in step.
        this.data_dict_.Add(item.stageID, item);
        this.data_list_.Add(item);
    }   // ParseItem ended
}   // class StageTableDataManagerImpl ended
}   // namespace Common ended
