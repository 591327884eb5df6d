/*
 * Daily dungeon section of the play option list. Init takes the daily group, uses the group's
 * selected type unless a type is already chosen, initializes the tabs and applies the type.
 * Selecting a type stores it, refreshes the tabs (which read it back through IsSelected) and shows
 * the matching daily group. UnInit resets the type to Unknown, so the next Init reads the group's
 * selection again.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class SelectPlayOption_SelectDailyDungeonUI : SelectPlayOption_SelectDungeonListItemUI
{	
	public override DungeonType dungeonType { get{ return DungeonType.Daily; } }

	[UnityEngine.SerializeField]
	private SelectDailyDungeon_TabListUI tab_list_ui_;
	[UnityEngine.SerializeField]
	private SelectDailyDungeon_DailyInfoUI daily_info_ui_;

	private DailyDungeonInfoGroup group_;

	private DailyType daily_type_ = DailyType.Unknown;

	public override void Init()
	{
		group_ = AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup;

		if( DailyType.Unknown == daily_type_ ){ daily_type_ = group_.selectedDailyType; }

		tab_list_ui_.Init();
		
		SelectDailyType( daily_type_ );
	}

	public override void UnInit()
	{
		tab_list_ui_.UnInit ();

		group_ = null;

		daily_type_ = DailyType.Unknown;
	}

	public override void Refresh()
	{
		tab_list_ui_.Refresh();

		daily_info_ui_.SetDailyType( group_.GetDailyDungeonInfoDailyGroupByDailyType( daily_type_ ) );
	}

	public override void MoveFrame()
	{	
		tab_list_ui_.MoveFrame();
	}

	public void SelectDailyType(DailyType daily_type)
	{
		daily_type_ = daily_type;
		// The tabs are refreshed only after daily_type_ is stored, because each tab reads the new
		// value back through IsSelected.
		tab_list_ui_.Refresh();
		
		daily_info_ui_.SetDailyType( group_.GetDailyDungeonInfoDailyGroupByDailyType( daily_type_ ) );
	}

	public bool IsSelected(DailyType daily_type)
	{
		return daily_type_ == daily_type;
	}
}

}
}
