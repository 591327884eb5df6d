/*
 * Elite dungeon group with a restore deadline, its remaining time and expiry flag, elite-typed
 * access by index or ID, a first-dungeon getter and a sweep-clear event.
 */
using System;

namespace Common
{
	public interface EliteDungeonInfoGroup : DungeonInfoGroup {
		event EliteDungeonInfoGroupImpl.OnSweepClearDungeon onSweepClearDungeon;
		DateTime restoreFinishTime { get; }
		TimeSpan remainingRestoreTime { get; }
		bool isExpireRestoreTime { get; }

		int GetCountOfEliteDungeonInfo();
		EliteDungeonInfo GetEliteDungeonInfoByIndex(int index);
		EliteDungeonInfo GetEliteDungeonInfoByID(int id);
		EliteDungeonInfo GetFirstDungeonInfo();
	}
}
