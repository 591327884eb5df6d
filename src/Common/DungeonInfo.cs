/*
 * One dungeon's state: its stages with one selected, moves to the first or next stage, stage
 * clears that take a PlayRecord and return rewards, and the total play time.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public interface DungeonInfo {
		int dungeonID {get;}
		DungeonType dungeonType {get;}

		StageInfo selectedStageInfo {get;}
		int selectedStageID {get;}

		DungeonTableData dungeonTableData {get;}

		string name {get;}
		bool isClear {get;}

		int GetCountOfStageInfo();
		StageInfo GetStageInfoByIndex(int index);
		StageInfo GetStageInfoAtLast();
		StageInfo GetStageInfoByStageID(int id);
		bool SelectStageByID(int stage_id);
		/// <summary>
		/// SelectNextStage is keyed by a stage ID, while the BySelected and IfClearSelected
		/// variants take no argument; all of them report success as a bool.
		/// </summary>
		bool SelectNextStage(int stage_id);
		bool SelectNextStageBySelected();
		bool SelectNextStageIfClearSelected();
		bool SelectFirstStage();
		bool IsNextableStageInfo(int stage_id);
		bool IsNextableStageInfoBySelected();
		List<RewardInfo> ClearStageBySelected(PlayRecord record);
		TimeSpan GetTotalPlayTime();
	}
}
