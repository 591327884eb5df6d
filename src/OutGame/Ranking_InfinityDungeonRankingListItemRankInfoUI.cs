/*
 * Formats the labels of one infinity dungeon ranking row: rank and floor with thousands
 * separators, and the name as given.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class Ranking_InfinityDungeonRankingListItemRankInfoUI : MonoObject
{
	[UnityEngine.SerializeField]
	private UILabel ranking_label_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel floor_label_;
	[UnityEngine.SerializeField]
	private UILabel clear_time_label_;

	public void SetRanking(int ranking)
	{
		ranking_label_.text = string.Format( "{0:#,##0}", ranking );
	}

	public void SetName(string name)
	{
		name_label_.text = name;
	}

	public void SetFloor(int floor)
	{
		floor_label_.text = string.Format( "{0:#,##0}", floor );
	}

	/// <summary>
	/// clear_time is read as seconds and turned into a TimeSpan before ToGameText formats it, so
	/// 125 becomes a span of 2 minutes 5 seconds.
	/// </summary>
	public void SetClearTime(int clear_time)
	{
		System.TimeSpan span = System.TimeSpan.FromSeconds( clear_time );
		clear_time_label_.text = string.Format( "{0}", span.ToGameText() );
	}
}

}
}
