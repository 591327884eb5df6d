/*
 * Shows the player's own level ranking. The name always comes from the account.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_LevelRankingMyRankingUI : Ranking_MyRankingUI
{
	[UnityEngine.SerializeField]
	private UILabel ranking_label_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel level_label_;
	[UnityEngine.SerializeField]
	private UILabel exp_label_;

	public override void SetInfo(RankingInfo info)
	{
		name_label_.text = AccountInfoManager.instance.userName;

		// A ranking of zero or less is treated like missing info, and rank, level and experience
		// all show "-".
		if( null == info || 0 >= info.ranking )
		{
			ranking_label_.text = string.Format( "{0}", "-" );
			level_label_.text = string.Format( "{0}", "-" );
			exp_label_.text = string.Format( "{0}", "-" );
		}
		else
		{
			// The score is read as experience; the displayed level is derived from it through the
			// avatar level table, while the raw score is shown as the experience.
			AvatarLevelTableData avatar_level_table_data = AvatarLevelTableDataManager.instance.GetAvatarLevelTableDataByExp( info.score );

			ranking_label_.text = string.Format( "{0:#,##0}", info.ranking );
			level_label_.text = string.Format( "{0:#,##0}", avatar_level_table_data.level );
			exp_label_.text = string.Format( "{0:#,##0}", info.score );
		}
	}

}

}
}
