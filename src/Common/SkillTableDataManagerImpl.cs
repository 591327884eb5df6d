/*
 * Loads skill rows from XML into a list kept in parse order and a dictionary keyed by skill id,
 * then answers count, index and id queries from them. ParseItem turns one element's attributes
 * into a record and adds it to both collections, so they hold the same records. Lookups return
 * null for an index past the end or an unknown id rather than throwing.
 */
namespace Common
{   // namespace Common started

using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Utility;

public class SkillTableDataManagerImpl : 
    GameTable<SkillTableDataManager>,
    SkillTableDataManager
{   // class SkillTableDataManagerImpl started
    /// <summary>
    /// Returns a new array on each read, naming only the Skill table.
    /// </summary>
    public override GameTableType[] types{
        get{ return new GameTableType[] { GameTableType.Skill }; }
    }


    private List<SkillTableDataImpl> data_list_ = new List<SkillTableDataImpl>();
    private Dictionary<int, SkillTableDataImpl> data_dict_ = new Dictionary<int, SkillTableDataImpl>();


    public int GetCountOfSkillTableData(){
        return this.data_list_.Count;
    }

    public SkillTableData GetSkillTableDataByIndex(int index){
        // An index equal to or past Count, for example 5 when 5 rows were parsed, falls through to
        // null.
        if(index < this.data_list_.Count){
            return this.data_list_[index];
        }

        return null;
    }

    public SkillTableData GetSkillTableDataByID(int skill_id){
        SkillTableDataImpl data = null;
        if(this.data_dict_.TryGetValue(skill_id, out data)){
            return data;
        }

        return null;
    }

    /// <summary>
    /// True when no parsed row had this id, the same case in which GetSkillTableDataByID returns
    /// null.
    /// </summary>
    public bool IsInvalidSkillID(int skill_id){
        return false == this.data_dict_.ContainsKey(skill_id);
    }

    public override void ParseItem(int index, XmlReader reader)
    {   // ParseItem started
        var skill_id_attr = reader.GetAttribute("skill_id");
        var name_attr = reader.GetAttribute("name");
        var description_attr = reader.GetAttribute("description");
        var icon_path_attr = reader.GetAttribute("icon_path");
        var skill_type_attr = reader.GetAttribute("skill_type");
        var animator_state_name_attr = reader.GetAttribute("animator_state_name");
        var slot_number_attr = reader.GetAttribute("slot_number");
        var skill_level_table_id_attr = reader.GetAttribute("skill_level_table_id");
        var cooltime_attr = reader.GetAttribute("cooltime");

        SkillTableDataImpl data = new SkillTableDataImpl();
        data.skillID = skill_id_attr.ToInt();
        data.name = name_attr;
        data.description = description_attr;
        data.iconPath = icon_path_attr;
        data.skillType = skill_type_attr.ToSkillType();
        data.slotNumber = slot_number_attr.ToInt();
        data.skillLevelDataID = skill_level_table_id_attr.ToInt();
        data.coolTime = cooltime_attr.ToFloat();
        data.animatorStateName = animator_state_name_attr;

        // Dictionary.Add throws ArgumentException on a repeated skill_id; because this runs before
        // the list add, a repeated row never reaches the list.
        this.data_dict_.Add(data.skillID, data);
        this.data_list_.Add(data);
    }   // ParseItem ended
}   // class SkillTableDataManagerImpl ended
}   // namespace Common ended
