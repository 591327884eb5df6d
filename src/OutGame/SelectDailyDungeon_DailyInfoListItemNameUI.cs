/*
 * Shows a daily dungeon's name and its level. The level number is followed directly by a localized
 * suffix, with no space between them.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{

public class SelectDailyDungeon_DailyInfoListItemNameUI : MonoObject
{
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel level_label_;

	public void SetName(string name)
	{
		name_label_.text = name;
	}

	public void SetLevel(int level)
	{
		level_label_.text = string.Format( "{0}{1}", level, StringTable.Get( "KEY_SELECTPLAYOPTION_23" ) );
	}
}

}
}
