/*
 * Enumerates ten out-game popup kinds numbered from zero, from AutoEquip through InputAvatarName.
 */
using UnityEngine;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public enum PopupUIType
	{
		AutoEquip,
		ItemResult,
		EliteDungeonClear,
		RewardGainResult,
		ElixirLimitbreakLevelUp,
		GameOption,
		PurchaseNotification,
		SerialAD,
		Attendance,
		InputAvatarName
	}
}
