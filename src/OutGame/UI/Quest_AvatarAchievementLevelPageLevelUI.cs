/*
 * SetLevel writes the number followed by the localized KEY_QUEST_3 suffix.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	public class Quest_AvatarAchievementLevelPageLevelUI : MonoObject
	{
		[SerializeField] UILabel level_label_ = null;
		/*
		 * public methods.
		 * 
		 */
		public void SetLevel( int level )
		{
			level_label_.text = string.Format( "{0}{1}", level, Common.StringTable.Get( "KEY_QUEST_3" ) );
		}
	}
}
