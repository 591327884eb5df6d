/*
 * Fills one daily dungeon entry with its name and level, the recommended battle power against the
 * selected avatar's, and the first reward found for the dungeon's reward ID. The reward part is
 * hidden when no reward is found. Clicking enter sends the stored info's dungeon ID to the owner
 * page's listener, so SetDungeonInfo must run before any click.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame
{
namespace UI
{
public class SelectDailyDungeon_DailyInfoListItemUI : MonoObject
{
	[UnityEngine.SerializeField]
	private SelectPlayOptionPageUI owner_;
	[UnityEngine.SerializeField]
	private SelectDailyDungeon_DailyInfoListItemNameUI name_ui_;
	[UnityEngine.SerializeField]
	private SelectDailyDungeon_DailyInfoListItemBattlePowerUI battle_power_ui_;
	[UnityEngine.SerializeField]
	private SelectDailyDungeon_DailyInfoListItemRewardUI reward_ui_;

	private DailyDungeonInfo info_;

	public void SetDungeonInfo(DailyDungeonInfo info)
	{
		info_ = info;
		
		AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
		
		// Name and level come from dailyDungeonTableData, while the reward ID below comes from
		// dungeonTableData.
		name_ui_.SetName( info.dailyDungeonTableData.name );
		name_ui_.SetLevel( info.dailyDungeonTableData.dungeonLevel );
		
		battle_power_ui_.SetBattlePower( info.battlePower, avatar_info.GetBattlePower() );
		
		RewardTableData reward_table_data = RewardTableDataManager.instance.GetFirstRewardTableDataByID( info_.dungeonTableData.rewardID );
		
		// The reward is hidden first, so a row reused for a dungeon with no reward does not keep
		// the previous reward on screen.
		reward_ui_.SetActive( false );
		
		if( null != reward_table_data )
		{
			reward_ui_.SetActive( true );
			reward_ui_.SetRewardData( reward_table_data.rewardData );
		}
	}

	public void OnEnterClick()
	{
		owner_.listener.OnPlayDungeon( info_.dungeonID );
	}
}

}
}
