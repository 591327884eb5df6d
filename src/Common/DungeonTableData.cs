/*
 * Static dungeon row: ID, level, type, a start and end stage ID, a reward ID, text, and an icon
 * path with its Texture.
 */
using UnityEngine;

namespace Common {
	public interface DungeonTableData {
		int dungeonID { get; }
		int dungeonLevel { get; }
		DungeonType dungeonType { get; }
		int startStageID {get;}
		int endStageID {get;}
		int rewardID {get;}
		string name {get;}
		string description {get;}
		string iconPath { get; }
		Texture iconTexture {get;}
	}
}
