/*
 * One dungeon type's group: its dungeons by index or ID, a selected and a last-cleared dungeon,
 * moves to the next dungeon, and clears by ID or by selection that return reward lists.
 */
using System.Collections.Generic;

namespace Common {
	public interface DungeonInfoGroup {
		/// <summary>
		/// Both delegate types are nested in DungeonInfoGroupImpl, so this interface depends on
		/// that class.
		/// </summary>
		event DungeonInfoGroupImpl.OnClearDungeon onClearDungeon;
		event DungeonInfoGroupImpl.OnClearStage onClearStage;

		DungeonType dungeonType {get;}
		DungeonInfo selectedDungeonInfo {get;}
		DungeonInfo lastClearDungeonInfo {get;}
		string name {get;}
		string description {get;}

		int GetCountOfDungeonInfo();
		DungeonInfo GetDungeonInfoByIndex(int index);
		DungeonInfo GetDungeonInfoByID(int dungeon_id);
		DungeonInfo GetNextDungeonInfoByID(int dungeon_id);
		DungeonInfo GetNextDungeoninfoBySelected();
		bool SelectDungeonByID(int dungeon_id);
		bool SelectNextDungeonByID(int dungeon_id);
		bool SelectNextDungeonBySelected();
		bool SelectNextDungeonIfClearSelected();

		List<RewardInfo> ClearDungeonByID(int dungeon_id);
		List<RewardInfo> ClearDungeonBySelected();
	}
}
