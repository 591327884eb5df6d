/*
 * One achievement level row: int exp bounds on an absolute and a relative scale, a max-level flag,
 * and ability data reachable by index or by ability type.
 */
namespace Common {
	public interface AvatarAchievementLevelTableData {
		int level {get;}
		bool isMaxLevel {get;}

		int absoluteMinExp {get;}
		int absoluteMaxExp {get;}

		int relativeMinExp {get;}
		int relativeMaxExp {get;}
		int relativeExp {get;}

		bool ContainExp(int absolute_exp);

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		AbilityData GetAbilityDataByAbilityType(AbilityType ability_type);
	}
}
