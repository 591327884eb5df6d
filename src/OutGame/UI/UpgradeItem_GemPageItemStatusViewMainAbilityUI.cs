/*
 * Content row listing a gem's main abilities. It hides itself when the gem has none. Otherwise it
 * shows one text row per ability, up to the number of text rows, and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewMainAbilityUI : UpgradeItem_GemPageItemStatusViewContentListItemUI
	{
		[SerializeField] private List<UpgradeItem_GemPageItemStatusViewMainAbilityTextUI>	text_ui_list_ = null;
		[SerializeField] private bool														auto_setting_ = false;

		//===============================================================
		public override void SetInfo(Common.GemItemInfo info)
		{
			SetActive(false);
			if (0 < info.GetCountOfMainAbilityData())
			{
				SetActive(true);
				for (int i = 0; i < text_ui_list_.Count; ++i)
				{
					// With three text rows and two abilities, rows 0 and 1 show and row 2 stays
					// hidden; abilities beyond the last text row are not shown.
					text_ui_list_[i].SetActive(false);
					if (i < info.GetCountOfMainAbilityData())
					{
						text_ui_list_[i].SetActive(true);
						text_ui_list_[i].SetAbility(info.GetMainAbilityDataByIndex(i));
					}
				}
			}
		}
	}
}
