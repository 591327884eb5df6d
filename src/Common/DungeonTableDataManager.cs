/*
 * Table of every dungeon row with lookup by index or ID and next-row lookup, plus a matching
 * count, index getter and validity check for each of the five dungeon types.
 */
namespace Common
{
	public interface DungeonTableDataManager {
		/// <summary>
		/// Static interface member; each read goes through
		/// GameTable&lt;DungeonTableDataManager&gt;.instance.
		/// </summary>
		static DungeonTableDataManager instance { get { return GameTable<DungeonTableDataManager>.instance; } }
		int GetCountOfDungeonTableData();
		DungeonTableData GetDungeonTableDataByIndex(int index);
		DungeonTableData GetDungeonTableDataByID(int dungeon_id);
		DungeonTableData GetNextDungeonTableDataByID(int dungeon_id);
		/// <summary>
		/// Phrased as a negative check, so true marks the failing ID; the per-type variants below
		/// follow the same form.
		/// </summary>
		bool IsInvalidDungeonID(int dungeon_id);

		int GetCountOfNormalDungeonTableData();
		NormalDungeonTableData GetNormalDungeonTableDataByIndex(int index);
		bool IsInvalidNormalDungeonID(int dungeon_id);

		int GetCountOfEliteDungeonTableData();
		EliteDungeonTableData GetEliteDungeonTableDataByIndex(int index);
		bool IsInvalidEliteDungeonID(int dungeon_id);

		int GetCountOfDailyDungeonTableData();
		DailyDungeonTableData GetDailyDungeonTableDataByIndex(int index);
		bool IsInvalidDailyDungeonID(int dungeon_id);

		int GetCountOfInfinityDungeonTableData();
		InfinityDungeonTableData GetInfinityDungeonTableDataByIndex(int index);
		bool IsInvalidInfinityDungeonID(int dungeon_id);

		int GetCountOfTutorialDungeonTableData();
		TutorialDungeonTableData GetTutorialDungeonTableDataByIndex(int index);
		bool IsInvalidTutorialDungeonID(int dungeon_id);
	}
}
