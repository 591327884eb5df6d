/*
 * Holds a tutorial dungeon's avatar ID and avatar experience value on top of the shared dungeon
 * fields, and reports its kind as DungeonType.Tutorial.
 */
using UnityEngine;
using Utility;

namespace Common
{
	public class TutorialDungeonTableDataImpl : DungeonTableDataImpl, TutorialDungeonTableData
	{
		private int avatar_id_ = 0;
		private double avatar_exp_ = 0;
		
		public TutorialDungeonTableDataImpl() : base()
		{
		}
		
		public override DungeonType dungeonType
		{
			get
			{
				return DungeonType.Tutorial;
			}
		}

		#region TutorialDungeonTableData
		public int avatarID
		{
			get
			{
				return this.avatar_id_;
			}
			set
			{
				this.avatar_id_ = value;
			}
		}

		public double avatarExp
		{
			get
			{
				return this.avatar_exp_;
			}
			set
			{
				this.avatar_exp_ = value;
			}
		}
		#endregion
	}
}
