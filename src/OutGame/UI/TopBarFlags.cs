/*
 * Bit flags for top bar parts; composites are ORs of these, for example AvatarInfo_Currency is 1|2
 * = 3 and BackButton_Currency is 4|2 = 6.
 */
using System;
using UnityEngine;
using Common;
using Common.UI;

namespace OutGame.UI
{
	[Flags]
	public enum TopBarFlags
	{
		AvatarInfo			= 0x01 << 0,
		Currency			= 0x01 << 1,
		BackButton			= 0x01 << 2,
		AvatarInfo_Currency	= AvatarInfo | Currency,
		BackButton_Currency	= BackButton | Currency
	}
}
