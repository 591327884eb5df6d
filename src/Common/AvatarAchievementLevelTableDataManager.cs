/*
 * Table of achievement levels with a max level and its row, lookups by index, level or absolute
 * exp, and the top exp of the level below a given one.
 */
namespace Common {
	public interface AvatarAchievementLevelTableDataManager {
		int maxLevel {get;}
		AvatarAchievementLevelTableData maxLevelTableData {get;}

		bool IsMaxLevel(int level);
		bool IsMaxLevelByExp(int exp);

		int GetIndexByAvatarAchievementLevel(int level);

		int GetCountOfAvatarAchievementLevelTableData();
		AvatarAchievementLevelTableData GetAvatarAchievementLevelTableDataByIndex(int index);
		AvatarAchievementLevelTableData GetAvatarAchievementLevelTableDataByLevel(int level);
		/// <summary>
		/// Keyed by absolute exp as an int, where the avatar level manager takes a double.
		/// </summary>
		AvatarAchievementLevelTableData GetAvatarAchievementLevelTableDataByExp(int absolute_exp);

		int GetAbsoluteMaxExpOfPrevLevel(int level);
	}
}
