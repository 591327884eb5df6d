/*
 * Base for gem status content rows; each row fills itself from one gem's info.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public abstract class UpgradeItem_GemPageItemStatusViewContentListItemUI : Utility.MonoObject
	{
		public abstract void SetInfo(Common.GemItemInfo info);
	}
}
