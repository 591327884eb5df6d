/*
 * Out-game page manager: the common generic manager fixed to PageUIType and PageUI.
 */
using UnityEngine;
using Common.UI;

namespace OutGame.UI
{
	public class PageUIManager : Common.UI.PageUIManager<PageUIType, PageUI>
	{
	}
}
