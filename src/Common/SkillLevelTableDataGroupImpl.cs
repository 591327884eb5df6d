/*
 * Holds every level row for one skill-level id, kept both in insertion order (list) and by level
 * (dictionary). It also tracks the highest-level row and marks that row with isMaxLevel. Rows
 * arrive through AddSkillLevelTableData during parsing, and the lookups read from both
 * collections. When asked about a level at or above the top, they fall back to the max row.
 */
namespace Common
{   // namespace Common started

using System.Collections.Generic;

public class SkillLevelTableDataGroupImpl:
    SkillLevelTableDataGroup
{   // class SkillLevelTableDataGroupImpl started
    private int id_ = 0;
    /// <summary>
    /// Stays null until the first row is added. maxLevel, IsMaxLevel and the fallbacks in the level
    /// lookups read it, so they expect at least one row to be present.
    /// </summary>
    private SkillLevelTableDataImpl max_level_table_data_ = null;
    private List<SkillLevelTableDataImpl> data_list_ = new List<SkillLevelTableDataImpl>();
    private Dictionary<int, SkillLevelTableDataImpl> data_dict_ = new Dictionary<int, SkillLevelTableDataImpl>();


    public int id{
        get{ return this.id_; }
        set{ this.id_ = value; }
    }

    public int maxLevel{
        get{ return this.max_level_table_data_.level; }
    }

    public SkillLevelTableData maxLevelTableData{
        get{ return this.max_level_table_data_; }
    }

    public bool IsMaxLevel(int level){
        return level >= this.max_level_table_data_.level;
    }

    public int GetCountOfSkillLevelTableData(){
        return this.data_list_.Count;
    }

    public SkillLevelTableData GetSkillLevelTableDataByIndex(int index){
        if(index < this.data_list_.Count){
            return this.data_list_[index];
        }

        return null;
    }

    /// <summary>
    /// A level with no row of its own returns the max row when it is at or above the top level. For
    /// example, with rows 1 to 5, level 7 gives the level-5 row, while an absent level 0 gives
    /// null.
    /// </summary>
    public SkillLevelTableData GetSkillLevelTableDataByLevel(int level){
        SkillLevelTableDataImpl level_data = null;
        if(this.data_dict_.TryGetValue(level, out level_data)){
            return level_data;
        }else{
            if(this.IsMaxLevel(level)){
                return this.max_level_table_data_;
            }
        }
        
        return null;
    }

    public SkillLevelTableData GetNextSkillLevelTableDataByLevel(int level){
        // "Next" means the next row by list position, not level + 1. For example, with rows stored
        // 1, 2, 3: level 2 gives row 3, and level 3 runs past the end, so the max-level check
        // returns row 3 itself. An absent level makes FindIndex return -1, so index + 1 is 0 and
        // the first row is returned.
        int index = this.data_list_.FindIndex((SkillLevelTableDataImpl v) => { return v.level == level; });
        if((index + 1) < this.data_list_.Count){
            return this.data_list_[index + 1];
        }

        if(this.IsMaxLevel(level)){
            return this.max_level_table_data_;
        }
        
        return null;
    }

    public void AddSkillLevelTableData(SkillLevelTableDataImpl level_data)
    {   // AddSkillLevelTableData started
        SkillLevelTableDataImpl data = null;
        // On a duplicate level the first row is kept and the new one is dropped. data still points
        // at the kept row, so the max check below compares against that row.
        if(false == this.data_dict_.TryGetValue(level_data.level, out data)){
            data = level_data;
            this.data_dict_.Add(data.level, data);
            this.data_list_.Add(data);
        }

        // Only a strictly higher level replaces the max. The isMaxLevel flag moves off the old
        // row, so exactly one row carries it at a time.
        if(this.max_level_table_data_ == null || this.max_level_table_data_.level < data.level){
            if(this.max_level_table_data_ != null){
                this.max_level_table_data_.isMaxLevel = false;
            }

            this.max_level_table_data_ = data;
            
            if(this.max_level_table_data_ != null){
                this.max_level_table_data_.isMaxLevel = true;
            }
        }
    }   // AddSkillLevelTableData ended
}   // class SkillLevelTableDataGroupImpl ended
}   // namespace Common ended
