/*
 * Holds a normal dungeon's unlock level and unlock dungeon ID on top of the shared dungeon fields,
 * and reports its kind as DungeonType.Normal.
 */
using Utility;

namespace Common
{
    public class NormalDungeonTableDataImpl : DungeonTableDataImpl, NormalDungeonTableData
    {
		private int unlock_level_ = 0;
		private int unlock_dungeon_id_ = 0;

        public NormalDungeonTableDataImpl() : base()
        {
        }

		public override DungeonType dungeonType
		{
			get
			{
				return DungeonType.Normal;
			}
		}

		#region NormalDungeonTableData
		public int unlockLevel
		{
			get
			{
				return this.unlock_level_;
			}
			set
			{
				this.unlock_level_ = value;
			}
		}

		public int unlockDungeonID
		{
			get
			{
				return this.unlock_dungeon_id_;
			}
			set
			{
				this.unlock_dungeon_id_ = value;
			}
		}

		/// <summary>
		/// Inclusive check: a level of 5 passes when unlock_level_ is 5.
		/// </summary>
		public bool IsUnlockLevel(int level)
		{
			return (this.unlock_level_ <= level);
		}
		#endregion
    }
}
