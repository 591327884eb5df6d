/*
 * Defines game option popup kinds with Unknown at -1, so Infomation is 0.
 */
using UnityEngine;
using Common;
using Common.UI;
using OutGame;

namespace OutGame.UI
{
	public enum GameOptionPopupType
	{
		Unknown = -1,
		Infomation,
		PlayOption,
		Settings,
		Account,
	}
}
