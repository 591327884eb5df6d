/*
 * Fills one infinity dungeon ranking row from a Ranking entry, choosing the "my" or "other" widget
 * by comparing the entry's user ID with the account. The packed score is split into a dungeon and
 * a clear time. A null entry leaves the row unchanged.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_InfinityDungeonRankingListItemUI : Ranking_ListItemUI
{
	[UnityEngine.SerializeField]
	private Ranking_InfinityDungeonRankingListItemRankInfoUI my_ranking_info_ui_;
	[UnityEngine.SerializeField]
	private Ranking_InfinityDungeonRankingListItemRankInfoUI other_ranking_info_ui_;

	private Ranking ranking_;

	public override void Init(Ranking ranking)
	{
		ranking_ = ranking;

		if( null == ranking_ ){ return; }

		// The score packs two values. The quotient by 10000 is a dungeon table ID, and the
		// remainder is 10000 minus the clear seconds. For example, 3059880 gives ID 305 and 10000
		// - 9880 = 120 seconds.
		int game_data_id    = (int)ranking_.score / 10000;
		int inverse_seconds = 10000 - (int)ranking_.score % 10000;

		DungeonTableData dungeon_table_data = DungeonTableDataManager.instance.GetDungeonTableDataByID( game_data_id );
		Ranking_InfinityDungeonRankingListItemRankInfoUI ui = ( AccountInfoManager.instance.userID == ranking_.userID ) ? my_ranking_info_ui_ : other_ranking_info_ui_;

		my_ranking_info_ui_.SetActive( AccountInfoManager.instance.userID == ranking_.userID );
		other_ranking_info_ui_.SetActive( AccountInfoManager.instance.userID != ranking_.userID );

		ui.SetRanking( ranking_.ranking );
		ui.SetName( ranking_.userName );
		// The floor shown is the dungeonLevel of the table entry found for the decoded ID, not the
		// ID itself.
		ui.SetFloor( dungeon_table_data.dungeonLevel );
		ui.SetClearTime( inverse_seconds );
	}

	public override void UnInit()
	{
		ranking_ = null;
	}

}

}
}
