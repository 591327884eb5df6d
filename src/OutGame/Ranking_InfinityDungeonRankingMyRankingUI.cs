/*
 * Shows the player's own infinity dungeon ranking. The name always comes from the account. Rank,
 * floor and clear time show "-" when info is null or its ranking is zero or negative.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_InfinityDungeonRankingMyRankingUI : Ranking_MyRankingUI
{
	[UnityEngine.SerializeField]
	private UILabel ranking_label_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel floor_label_;
	[UnityEngine.SerializeField]
	private UILabel clear_time_label_;

	public override void SetInfo(RankingInfo info)
	{
		name_label_.text = AccountInfoManager.instance.userName;

		if( null == info || 0 >= info.ranking )
		{
			ranking_label_.text = string.Format( "{0}", "-" );
			floor_label_.text = string.Format( "{0}", "-" );
			clear_time_label_.text = string.Format( "{0}", "-" );
		}
		else
		{
			// The score is decoded the same way as in the list rows. For example, 1209950 gives
			// dungeon table ID 120 and 10000 - 9950 = 50 seconds of clear time.
			int game_data_id    = (int)info.score / 10000;
			int inverse_seconds = 10000 - (int)info.score % 10000;

			System.TimeSpan span = System.TimeSpan.FromSeconds( inverse_seconds );
			DungeonTableData dungeon_table_data = DungeonTableDataManager.instance.GetDungeonTableDataByID( game_data_id );

			ranking_label_.text = string.Format( "{0:#,##0}", info.ranking );
			floor_label_.text = string.Format( "{0:#,##0}", dungeon_table_data.dungeonLevel );
			clear_time_label_.text = string.Format( "{0}", span.ToGameText() );
		}
	}

}

}
}
