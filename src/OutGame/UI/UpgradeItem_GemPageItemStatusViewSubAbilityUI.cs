/*
 * Content row listing a gem's sub abilities. It hides itself when the gem has none. Otherwise it
 * shows one text row per ability, up to the number of text rows, and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewSubAbilityUI : UpgradeItem_GemPageItemStatusViewContentListItemUI
	{
		[SerializeField] private List<UpgradeItem_GemPageItemStatusViewSubAbilityTextUI>	text_ui_list_ = null;
		[SerializeField] private bool														auto_setting_ = false;

		//===============================================================
		public override void SetInfo(Common.GemItemInfo info)
		{
			SetActive(false);
			if (0 < info.GetCountOfSubAbilityData())
			{
				SetActive(true);
				for (int i = 0; i < text_ui_list_.Count; ++i)
				{
					// With three text rows and one ability, only row 0 shows; abilities beyond the
					// last text row are not shown.
					text_ui_list_[i].SetActive(false);
					if (i < info.GetCountOfSubAbilityData())
					{
						text_ui_list_[i].SetActive(true);
						text_ui_list_[i].SetAbility(info.GetSubAbilityDataByIndex(i));
					}
				}
			}
		}
	}
}
