/*
 * Describes one monster row: its kind, level data id and name, the paths to its actor and
 * controller, and the GameObjects loaded for them. A manager finds these rows by position or by
 * id. Each row also exposes its ability data, read by count then index or looked up by ability
 * type.
 */
using UnityEngine;

namespace Common
{
    public interface MonsterTableData
    {
        int monsterID { get; }
        MonsterType monsterType { get; }
        int levelDataID { get; }
        string name { get; }
        string actorPath { get; }
        string controllerPath { get; }
        GameObject actorObject { get; }
        GameObject actorControllerObject { get; }

        int GetCountOfAbilityData();
        AbilityData GetAbilityDataByIndex(int index);
        AbilityData GetAbilityDataByAbilityType(AbilityType ability_type);
    }
    public interface MonsterTableDataManager
    {
        int GetCountOfMonsterTableData();
        MonsterTableData GetMonsterTableDataByIndex(int index);
        MonsterTableData GetMonsterTableDataByID(int id);
    }
}
