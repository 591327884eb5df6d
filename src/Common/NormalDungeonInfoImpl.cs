/*
 * A normal dungeon entry that is unlocked when its prerequisite dungeon is cleared and the table
 * accepts the player level. If the prerequisite ID is not found in the owning group, the entry
 * counts as unlocked whatever the level.
 */
using UnityEngine;

namespace Common
{
	public class NormalDungeonInfoImpl : DungeonInfoImpl, NormalDungeonInfo
	{
		public override DungeonType dungeonType { get { return DungeonType.Normal; } }
		public int unlockLevel { get { return this.normalDungeonData.unlockLevel; } }
		public NormalDungeonTableData normalDungeonData { get { return this.dungeonTableData as NormalDungeonTableData; } }

		public bool IsUnlock(int level)
		{
			DungeonInfo dungeon_info = this.owner.GetDungeonInfoByID (this.normalDungeonData.unlockDungeonID);
			if (dungeon_info == null) {
				return true;
			}

			return dungeon_info.isClear && this.normalDungeonData.IsUnlockLevel (level);
		}
	}
}
