/*
 * Loads the SkillLevel table. Each XML row becomes a SkillLevelTableDataImpl and is filed into a
 * SkillLevelTableDataGroupImpl chosen by the row's id, so all levels of one skill share a group.
 * Groups are kept both in first-seen order and in a dictionary by id. Every public lookup resolves
 * the group by id and then delegates to it. The results for an unknown id differ by method:
 * IsMaxLevel returns true, GetMaxLevel returns 0, and the data lookups return null.
 */
namespace Common
{   // namespace Common started

using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Utility;

public class SkillLevelTableDataManagerImpl : 
    GameTable<SkillLevelTableDataManager>,
    SkillLevelTableDataManager
{   // class SkillLevelTableDataManagerImpl started
    public override GameTableType[] types{
        get{ return new GameTableType[] { GameTableType.SkillLevel }; }
    }


    private List<SkillLevelTableDataGroupImpl> group_list_ = new List<SkillLevelTableDataGroupImpl>();
    private Dictionary<int, SkillLevelTableDataGroupImpl> group_dict_ = new Dictionary<int, SkillLevelTableDataGroupImpl>();
    

    public bool IsMaxLevel(int id, int level)
    {   // IsMaxLevel started
        SkillLevelTableDataGroupImpl group = null;
        // An id with no group is reported as being at max level. GetMaxLevel, by contrast, returns
        // 0 for the same id.
        if(false == this.group_dict_.TryGetValue(id, out group)){
            return true;
        }

        return group.IsMaxLevel(level);
    }   // IsMaxLevel ended

    public int GetMaxLevel(int id)
    {   // GetMaxLevel started
        SkillLevelTableDataGroupImpl group = null;
        if(this.group_dict_.TryGetValue(id, out group)){
            return group.maxLevel;
        }

        return 0;
    }   // GetMaxLevel ended

    public SkillLevelTableData GetMaxLevelTableData(int id)
    {   // GetMaxLevelTableData started
        SkillLevelTableDataGroupImpl group = null;
        if(this.group_dict_.TryGetValue(id, out group)){
            return group.maxLevelTableData;
        }

        return null;
    }   // GetMaxLevelTableData ended
    
    public int GetCountOfSkillLevelTableDataGroup(){
        return this.group_list_.Count;
    }

    public SkillLevelTableDataGroup GetSkillLevelTableDataGroupByIndex(int index){
        // An index at or past the group count returns null.
        if(index < this.group_list_.Count){
            return this.group_list_[index];
        }

        return null;
    }

    public SkillLevelTableDataGroup GetSkillLevelTableDataGroupByID(int id){
        SkillLevelTableDataGroupImpl group;
        if(this.group_dict_.TryGetValue(id, out group)){
            return group;
        }

        return null;
    }

    public SkillLevelTableData GetSkillLevelTableDataByIDAndLevel(int id, int level){
        SkillLevelTableDataGroupImpl group;
        if(this.group_dict_.TryGetValue(id, out group)){
            return group.GetSkillLevelTableDataByLevel(level);
        }

        return null;
    }

    public SkillLevelTableData GetNextSkillLevelTableDataByIDAndLevel(int id, int level){
        SkillLevelTableDataGroupImpl group;
        if(this.group_dict_.TryGetValue(id, out group)){
            return group.GetNextSkillLevelTableDataByLevel(level);
        }

        return null;
    }

    public SkillLevelTableData GetFirstSkillLevelTableDataByID(int id){
        var group = this.GetSkillLevelTableDataGroupByID(id);
        if(group != null){
            // "First" is the row added first for that id, which is the lowest level only when the
            // XML lists that skill's levels in ascending order.
            return group.GetSkillLevelTableDataByIndex(0);
        }

        return null;
    }

    public override void ParseItem(int index, XmlReader reader)
    {   // ParseItem started
        var id_attr = reader.GetAttribute("id");
        var level_attr = reader.GetAttribute("level");
        var cost_mp_attr = reader.GetAttribute("cost_mp");
        var unlock_level_attr = reader.GetAttribute("unlock_level");
        var skill_point_count_attr = reader.GetAttribute("skill_point_count");
        var price_attr = reader.GetAttribute("price");

        List<AbilityData> ability_list = new List<AbilityData>();
        // Reads up to two ability pairs, ability_type1/ability_value1 and
        // ability_type2/ability_value2. A pair whose type converts to AbilityType.Unknown is
        // skipped, so the list can hold 0, 1 or 2 entries.
        for(int i = 0; i < 2; ++i){
            var ability_type_attr = reader.GetAttribute($"ability_type{i + 1}");
            var ability_value_attr = reader.GetAttribute($"ability_value{i + 1}");
            if(ability_type_attr.ToAbilityType() != AbilityType.Unknown){
                ability_list.Add(new AbilityData(ability_type_attr.ToAbilityType(), ability_value_attr.ToDouble()));
            }
        }
        
        // The price list always holds two entries in a fixed order: the coin cost from the price
        // column, then the skill point cost from skill_point_count.
        List<Tuple<CurrencyType, int>> price_data_list = new List<Tuple<CurrencyType, int>>();
        price_data_list.Add(new Tuple<CurrencyType, int>(CurrencyType.Coin, price_attr.ToInt()));
        price_data_list.Add(new Tuple<CurrencyType, int>(CurrencyType.SkillPoint, skill_point_count_attr.ToInt()));
        
        SkillLevelTableDataImpl item = new SkillLevelTableDataImpl();
        item.id = id_attr.ToInt();
        item.level = level_attr.ToInt();
        item.costMp = cost_mp_attr.ToInt();
        item.unlockLevel = unlock_level_attr.ToInt();
        item.SetPriceDataList(price_data_list);
        item.SetAbilityList(ability_list);

        // The first row seen for an id creates its group, and later rows with that id join it. The
        // group itself ignores a row whose level it already holds.
        SkillLevelTableDataGroupImpl group = null;
        if(false == this.group_dict_.TryGetValue(item.id, out group)){
            group = new SkillLevelTableDataGroupImpl();
            group.id = item.id;
            this.group_dict_.Add(group.id, group);
            this.group_list_.Add(group);
        }

        group.AddSkillLevelTableData(item);
    }   // ParseItem ended
}   // class SkillLevelTableDataManagerImpl ended
}   // namespace Common ended
