/*
 * Names the game tables, grouped as avatar, dungeon, item, monster, reward, skill, stage, shop,
 * quest, elixir and string tables.
 */
using UnityEngine;
using Utility;

namespace Common
{
    public enum GameTableType
    {
        Unknown = -1,
        
        Avatar,
        AvatarLevel,
        AvatarAchievementLevel,
        
        NormalDungeon,
        EliteDungeon,
        DailyDungeon,
        InfinityDungeon,
        TutorialDungeon,

        EquipmentItem,
        CombinableItem,
        ConsumableItem,
        GemItem,
        OtherItem,

        ItemEnhanceLevel,
        ItemInventoryLevel, 
        ItemLevel,
        ItemLimitbreakLevel,
        ItemPropertyLevel,
        ItemSetAbility,
        ItemSlot,
        ItemSubAbility,
       
        Monster,
        MonsterLevel,
        
        Reward,
        
        Skill,
        SkillLevel,
        
        Stage,
        StageMonster,

        Shop,
        
        QuestGroup,
        Quest,
        Attendance,

        Elixir,
        ElixirLevel,
        ElixirLimitbreakLevel,

        SerialAD,

        StringAbility,
        StringItem,
        StringSkill,
        StringQuest,
        StringShop,
        StringDungeon,
        StringCommon,
        StringOutGame,
        StringInGame,

        /// <summary>
        /// Avatar starts at 0, so Max is 45, the number of entries before it. Adding or reordering
        /// entries shifts every later value, which matters wherever these values are stored as
        /// numbers.
        /// </summary>
        Max
    }
}
