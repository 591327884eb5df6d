/*
 * Shows the player's own battle power ranking. The name always comes from the account. Rank and
 * score use thousands separators, so 1234567 becomes "1,234,567". Both show "-" when info is null
 * or its ranking is zero or negative.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_BattlePowerRankingMyRankingUI : Ranking_MyRankingUI
{
	[UnityEngine.SerializeField]
	private UILabel ranking_label_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel battle_power_label_;

	public override void SetInfo(RankingInfo info)
	{
		name_label_.text = AccountInfoManager.instance.userName;

		if( null == info || 0 >= info.ranking )
		{
			ranking_label_.text = string.Format( "{0}", "-" );
			battle_power_label_.text = string.Format( "{0}", "-" );
		}
		else
		{
			ranking_label_.text = string.Format( "{0:#,##0}", info.ranking );
			battle_power_label_.text = string.Format( "{0:#,##0}", info.score );
		}
	}

}

}
}
