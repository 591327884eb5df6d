/*
 * Formats the labels of one level ranking row. Rank, level and experience use a format with
 * thousands separators and no decimals, so an experience of 1234567.8 shows as "1,234,568".
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_LevelRankingListItemRankInfoUI : MonoObject
{	
	[UnityEngine.SerializeField]
	private UILabel ranking_label_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel level_label_;
	[UnityEngine.SerializeField]
	private UILabel exp_label_;

	public void SetRanking(int ranking)
	{
		ranking_label_.text = string.Format( "{0:#,##0}", ranking );
	}

	public void SetName(string name)
	{
		name_label_.text = name;
	}

	public void SetLevel(int level)
	{
		level_label_.text = string.Format( "{0:#,##0}", level );
	}

	public void SetExp(double exp)
	{
		exp_label_.text = string.Format( "{0:#,##0}", exp );
	}
}

}
}
