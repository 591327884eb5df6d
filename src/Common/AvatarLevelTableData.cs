/*
 * One avatar level row: double exp bounds on absolute and relative scales, the skill points it
 * grants, a max-level flag and ability data by index or type.
 */
namespace Common {
	public interface AvatarLevelTableData {
		int level {get;}
		bool isMaxLevel {get;}

		int rewardSkillPoint {get;}

		double absoluteMinExp {get;}
		double absoluteMaxExp {get;}

		double relativeMinExp {get;}
		double relativeMaxExp {get;}
		double relativeExp {get;}

		bool ContainExp(double absolute_exp);

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		AbilityData GetAbilityDataByAbilityType(AbilityType ability_type);
	}
}
