/*
 * One elixir: its level with its max and previous max, a level rate, a level-up count, three table
 * rows, and ability and battle-power queries; GetNextLevelElixir hands back another ElixirInfo.
 */
namespace Common {
	public interface ElixirInfo {
		int uniqueID {get;}
		int elixirID {get;}

		int level {get;}
		int maxLevel {get;}
		int prevMaxLevel {get;}
		float relativeLevelRate {get;}
		
		int levelUpCount {get;}
		bool isMaxLevel {get;}

		ElixirTableData elixirTableData {get;}
		ElixirLevelTableData levelTableData {get;}
		ElixirLimitbreakLevelTableData limitbreakLevelTableData {get;}

		ElixirInfo GetNextLevelElixir();

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		double GetAbilityValue(AbilityType ability_type);
		double GetBattlePower();
	}
}
