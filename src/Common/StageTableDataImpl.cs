/*
 * Data record for one stage row, filled by StageTableDataManagerImpl. name and description hold
 * string-table keys and are resolved through StringTable on each read. The string setters turn
 * null into an empty string, and zone data is a list of pairs.
 */
namespace Common
{   // namespace Common started

using System.Collections.Generic;
using Utility;

public class StageTableDataImpl:
    StageTableData
{   // class StageTableDataImpl started
    private int stage_id_ = 0;
    private string scene_name_ = string.Empty;
    /// <summary>
    /// Each pair is (zone monster group id, monster count), one pair per zone in column order.
    /// </summary>
    private List<Tuple<int, int>> zone_data_list_ = new List<Tuple<int, int>>();
    private int start_player_spawn_group_id_ = 0;
    private int end_player_spawn_group_id_ = 0;
    private int reward_id_ = 0;
    private string name_ = string.Empty;
    private string description_ = string.Empty;
    private int monster_level_ = 0;

    public int stageID{
        get{ return this.stage_id_; }
      set{ this.stage_id_ = value; }
    }

    public string sceneName{
        get{ return this.scene_name_; }
        set{ this.scene_name_ = (value != null) ? value : string.Empty; }
    }

    public int startPlayerSpawnGroupID{
        get{ return this.start_player_spawn_group_id_; }
        set{ this.start_player_spawn_group_id_ = value; }
    }

    public int endPlayerSpawnGroupID{
        get{ return this.end_player_spawn_group_id_; }
        set{ this.end_player_spawn_group_id_ = value; }
    }

    public int rewardID{
        get{ return this.reward_id_; }
        set{ this.reward_id_ = value; }
    }

    public string name{
        get{ return StringTable.Get(this.name_); }
        set{ this.name_ = (value != null) ? value : string.Empty; }
    }

    public string description{
        get{ return StringTable.Get(this.description_); }
        set{ this.description_ = (value != null) ? value : string.Empty; }
    }

    public int monsterLevel{
        get{ return this.monster_level_; }
        set{ this.monster_level_ = value; }
    }

    public int GetCountOfZoneData(){
        return this.zone_data_list_.Count;
    }

    public Tuple<int, int> GetZoneDataByIndex(int index){
        if(index < this.zone_data_list_.Count){
            return this.zone_data_list_[index];
        }

        // An index at or past the count returns the type's default value instead of throwing.
        return default(Tuple<int, int>);
    }

    /// <summary>
    /// Copies the entries into this object's own list and replaces any earlier ones. Later changes
    /// to the caller's list do not affect this stage.
    /// </summary>
    public void SetZoneDataList(List<Tuple<int, int>> data_list){
        this.zone_data_list_.Clear();
        this.zone_data_list_.AddRange(data_list);
    }
}   // class StageTableDataImpl ended
}   // namespace Common ended
