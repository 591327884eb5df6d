/*
 * Shows daily dungeon entry counts. The ticket count follows a localized caption, as in "caption :
 * 1,200". The remaining and maximum charge counts go into a localized format string.
 */
using UnityEngine;
using Utility;
using Common;

namespace OutGame
{
namespace UI
{

public class SelectDailyDungeon_DailyInfoEnterCountUI : MonoObject
{
	[UnityEngine.SerializeField]
	private UILabel ticket_count_label_;
	[UnityEngine.SerializeField]
	private UILabel charge_count_label_;

	public void SetTicketCount(int count)
	{
		// The caption and count are joined with " : ", and the count gets thousands separators.
		ticket_count_label_.text = string.Format( "{0} : {1:#,##0}", StringTable.Get( "KEY_SELECTPLAYOPTION_9" ), count );
	}

	public void SetChargeCount(int count, int max_count)
	{
		charge_count_label_.text = StringTable.Format( "KEY_SELECTPLAYOPTION_10", count, max_count );
	}
}

}
}
