/*
 * An infinity dungeon entry unlocked through a prerequisite dungeon in the same owning group. An
 * unlockDungeonID of 0 means always unlocked; otherwise the entry is unlocked only when that
 * dungeon exists and is cleared.
 */
using UnityEngine;

namespace Common
{
	public class InfinityDungeonInfoImpl : DungeonInfoImpl, InfinityDungeonInfo
	{
		public override DungeonType dungeonType { get { return DungeonType.Infinity; } }
		public InfinityDungeonTableData infinityDungeonData { get { return this.dungeonTableData as InfinityDungeonTableData; } }
		public double battlePower { get { return this.infinityDungeonData.battlePower; } }

		public bool IsUnlock()
		{
			if (this.infinityDungeonData.unlockDungeonID == 0) {
				return true;
			}

			DungeonInfo dungeon_info = this.owner.GetDungeonInfoByID (this.infinityDungeonData.unlockDungeonID);
			if (dungeon_info == null) {
				return false;
			}

			return dungeon_info.isClear;
		}
	}
}
