/*
 * Shows a daily group's ticket and charge counts and fills a fixed set of list rows. Rows beyond
 * the group's dungeon count stay hidden, so 3 dungeons in 5 rows leaves rows 3 and 4 hidden. A
 * null group leaves every label and row as it was.
 */
using UnityEngine;
using System.Collections.Generic;

using Common;
using Utility;

namespace OutGame 
{
namespace UI
{
public class SelectDailyDungeon_DailyInfoUI : MonoObject
{
	[UnityEngine.SerializeField]
	private SelectDailyDungeon_DailyInfoEnterCountUI enter_count_ui_;
	[UnityEngine.SerializeField]
	private List<SelectDailyDungeon_DailyInfoListItemUI> item_ui_list_;
	[UnityEngine.SerializeField]
	private bool auto_setting_;

	public void SetDailyType(DailyDungeonInfoDailyGroup daily_group)
	{
		if( null == daily_group ){ return; }

		enter_count_ui_.SetTicketCount( daily_group.totalTicketCount );
		enter_count_ui_.SetChargeCount( daily_group.remainChargeCount, daily_group.maxChargeCount );

		for( int i = 0; i < item_ui_list_.Count; i++ )
		{
			item_ui_list_[i].SetActive( false );

			if( i < daily_group.GetCountOfDailyDungeonInfo() )
			{
				item_ui_list_[i].SetActive( true );
				item_ui_list_[i].SetDungeonInfo( daily_group.GetDailyDungeonInfoByIndex(i) );
			}
		}
	}
}

}
}
