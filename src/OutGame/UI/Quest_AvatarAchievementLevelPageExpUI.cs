/*
 * SetExpRate shows a localized caption with the rate as a rounded percent (0.456 gives 46%) and
 * fills the progress bar to the same rate.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	public class Quest_AvatarAchievementLevelPageExpUI : MonoObject
	{
		[SerializeField] UILabel exp_label_ = null;
		[SerializeField] UIProgressBar progress_bar_ = null;

		/*
		 * public methods.
		 * 
		 */
		public void SetExpRate( float rate )
		{
			exp_label_.text = string.Format( "{0} {1:#0%}", Common.StringTable.Get( "KEY_QUEST_2" ), rate );
			progress_bar_.value = rate;
		}
	}
}
