/*
 * Fills one level ranking row from a Ranking entry. The entry's score is treated as experience:
 * the level is found in the avatar level table by that experience, and both are shown. The "my" or
 * "other" widget is chosen by user ID, and a null entry leaves the row unchanged.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_LevelRankingListItemUI : Ranking_ListItemUI
{
	[UnityEngine.SerializeField]
	private Ranking_LevelRankingListItemRankInfoUI my_ranking_info_ui_;
	[UnityEngine.SerializeField]
	private Ranking_LevelRankingListItemRankInfoUI other_ranking_info_ui_;

	private Ranking ranking_;

	public override void Init(Ranking ranking)
	{
		ranking_ = ranking;

		if( null == ranking_ ){ return; }

		AvatarLevelTableData avatar_level_table_data  = AvatarLevelTableDataManager.instance.GetAvatarLevelTableDataByExp( ranking_.score );
		Ranking_LevelRankingListItemRankInfoUI ui = ( AccountInfoManager.instance.userID == ranking_.userID ) ? my_ranking_info_ui_ : other_ranking_info_ui_;

		my_ranking_info_ui_.SetActive( AccountInfoManager.instance.userID == ranking_.userID );
		other_ranking_info_ui_.SetActive( AccountInfoManager.instance.userID != ranking_.userID );

		ui.SetRanking( ranking_.ranking );
		ui.SetName( ranking_.userName );
		ui.SetLevel( avatar_level_table_data.level );
		ui.SetExp( ranking_.score );
	}

	public override void UnInit()
	{
		ranking_ = null;
	}

}

}
}
