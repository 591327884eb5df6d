/*
 * Data record for one skill row, filled by SkillTableDataManagerImpl. Every string setter turns
 * null into an empty string. name and description hold string-table keys and resolve them through
 * StringTable on each read, while iconTexture loads its texture on first access and caches it.
 */
namespace Common
{   // namespace Common started

using UnityEngine;

public class SkillTableDataImpl:
    SkillTableData
{   // class SkillTableDataImpl started
    private int skill_id_ = 0;
    private SkillType skill_type_ = SkillType.Unknown;
    private int slot_number_ = 0;
    private int skill_level_data_id_ = 0;
    private float cooltime_ = 0.0f;
    private string animator_state_name_ = string.Empty;
    private string name_ = string.Empty;
    private string description_ = string.Empty;
    private string icon_path_ = string.Empty;
    private Texture icon_texture_ = null;


    public int skillID{
        get{ return this.skill_id_; }
        set{ this.skill_id_ = value; }
    }

    public SkillType skillType{
        get{ return this.skill_type_; }
        set{ this.skill_type_ = value; }
    }

    public int slotNumber{
        get{ return this.slot_number_; }
        set{ this.slot_number_ = value; }
    }

    public int skillLevelDataID{
        get{ return this.skill_level_data_id_; }
        set{ this.skill_level_data_id_ = value; }
    }

    public float coolTime{
        get{ return this.cooltime_; }
        set{ this.cooltime_ = value; }
    }

    public string animatorStateName{
        get{ return this.animator_state_name_; }
        set{ this.animator_state_name_ = (value != null) ? value : string.Empty; }
    }

    public string name{
        // The key is resolved on every read instead of storing the text, so after the selected
        // language changes this returns the new language's text without reparsing.
        get{ return StringTable.Get(this.name_); }
        set{ this.name_ = (value != null) ? value : string.Empty; }
    }
    
    public string description{
        get{ return StringTable.Get(this.description_); }
        set{ this.description_ = (value != null) ? value : string.Empty; }
    }

    public string iconPath{
        get{ return this.icon_path_; }
        set{ this.icon_path_ = (value != null) ? value : string.Empty; }
    }

    public Texture iconTexture{
        get{
            // Unity's overloaded == also treats a destroyed Texture as null, so a destroyed
            // texture is fetched again. If the lookup returns null, nothing is cached and the next
            // access retries.
            if(null == this.icon_texture_){
                this.icon_texture_ = GameAssetData<GameIconAssetData>.instance.GetGameIconByPath(this.icon_path_);
            }
            
            return this.icon_texture_;
        }
    }
}   // class SkillTableDataImpl ended
}   // namespace Common ended
