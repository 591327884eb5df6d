/*
 * Table of avatar levels with lookups by index, level, previous level or absolute exp, plus
 * max-level checks.
 */
namespace Common {
	public interface AvatarLevelTableDataManager {
		/// <summary>
		/// A static interface member, so C# 8 or later is needed; each read goes through
		/// GameTable&lt;AvatarLevelTableDataManager&gt;.instance, and nothing is cached here.
		/// </summary>
		static AvatarLevelTableDataManager instance { get { return GameTable<AvatarLevelTableDataManager>.instance; } }
		int maxLevel {get;}
		AvatarLevelTableData maxLevelTableData {get;}

		bool IsMaxLevel(int level);
		bool IsMaxLevelByExp(double exp);

		int GetCountOfAvatarLevelTableData();
		AvatarLevelTableData GetAvatarLevelTableDataByIndex(int index);
		AvatarLevelTableData GetAvatarLevelTableDataByLevel(int level);
		AvatarLevelTableData GetPrevAvatarLevelTableDataByLevel(int level);
		AvatarLevelTableData GetAvatarLevelTableDataByExp(double absolute_exp);

		double GetAbsoluteMaxExpOfPrevLevel(int level);		// 이전레벨의 맥스 경험치
	}
}
