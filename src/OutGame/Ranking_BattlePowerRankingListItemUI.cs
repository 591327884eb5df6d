/*
 * Fills one battle power ranking row from a Ranking entry. If the entry's user ID matches the
 * logged-in account, the "my" info widget is shown, otherwise the "other" one; rank, name and
 * score are then written into whichever is visible. A null entry is stored and the row is left
 * unchanged.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_BattlePowerRankingListItemUI : Ranking_ListItemUI
{
	[UnityEngine.SerializeField]
	private Ranking_BattlePowerRankingListItemRankInfoUI my_ranking_info_ui_;
	[UnityEngine.SerializeField]
	private Ranking_BattlePowerRankingListItemRankInfoUI other_ranking_info_ui_;

	private Ranking ranking_;

	public override void Init(Ranking ranking)
	{
		ranking_ = ranking;

		if( null == ranking_ ){ return; }

		Ranking_BattlePowerRankingListItemRankInfoUI ui = ( AccountInfoManager.instance.userID == ranking_.userID ) ? my_ranking_info_ui_ : other_ranking_info_ui_;

		my_ranking_info_ui_.SetActive( AccountInfoManager.instance.userID == ranking_.userID );
		other_ranking_info_ui_.SetActive( AccountInfoManager.instance.userID != ranking_.userID );

		ui.SetRanking( ranking_.ranking );
		ui.SetName( ranking_.userName );
		ui.SetBattlePower( ranking_.score );
	}

	public override void UnInit()
	{
		ranking_ = null;
	}

}

}
}
