/*
 * Slot holding elixir infos, with its own limit break level, current and next limit break rows, a
 * limitbreakable check, a max level, and ability and battle-power queries.
 */
namespace Common {
	public interface ElixirSlot {
		int uniqueID {get;}

		int limitbreakLevel {get;}
		ElixirLimitbreakLevelTableData limitbreakLevelData {get;}
		ElixirLimitbreakLevelTableData nextLimitbreakLevelData {get;}

		bool IsLimitbreakable();
		int GetMaxLevel();
		int GetCountOfElixirInfo();
		ElixirInfo GetElixirInfoByIndex(int index);
		ElixirInfo GetElixirInfoByID(int id);
		double GetAbilityValue(AbilityType ability_type);
		double GetBattlePower();
	}
}
