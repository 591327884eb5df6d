/*
 * Entry point for all dungeon groups: a typed property for each of the five types, group and
 * selected-dungeon lookups by type or by the selected type, and switching the selected type.
 */
namespace Common {
	public interface DungeonInfoManager {
		/// <summary>
		/// A static interface member that reads AccountInfo&lt;DungeonInfoManager&gt;.instance on
		/// every access, not GameTable like the table managers.
		/// </summary>
		static DungeonInfoManager instance { get { return AccountInfo<DungeonInfoManager>.instance; } }
		DungeonType selectedDungeonType {get;}
		NormalDungeonInfoGroup normalDungeonInfoGroup {get;}
		EliteDungeonInfoGroup eliteDungeonInfoGroup {get;}
		DailyDungeonInfoGroup dailyDungeonInfoGroup {get;}
		InfinityDungeonInfoGroup infinityDungeonInfoGroup {get;}
		TutorialDungeonInfoGroup tutorialDungeonInfoGroup { get; }

		DungeonInfoGroup GetDungeonInfoGroupByType(DungeonType dungeon_type);
		/// <summary>
		/// Generic overloads constrained to class, so callers can ask for a subtype such as
		/// EliteDungeonInfoGroup directly.
		/// </summary>
		T GetDungeonInfoGroupByType<T>(DungeonType dungeon_type) where T : class;
		DungeonInfoGroup GetDungeonInfoGroupBySelectedType();

		DungeonInfo GetSelectedDungeonInfo(DungeonType dungeon_type);
		T GetSelectedDungeonInfo<T>(DungeonType dungeon_type) where T : class;
		DungeonInfo GetSelectedDungeonInfoBySelectedType();

		DungeonInfo GetNextDungeonInfoBySelectedDungeon();

		bool SelectDungeonType(DungeonType dungeon_type);
	}
}
