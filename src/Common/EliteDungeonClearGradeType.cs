/*
 * Grade bits 1, 2 and 4; All = 7 sets all three, and Max = 3 counts them.
 */
using System;

namespace Common
{
	[Flags]
	public enum EliteDungeonClearGradeType {
		None = 0,
		Clear = 1,
		PlayTime = 2,
		MinHpRate = 4,
		Max = 3,
		All = 7,
	}
}
