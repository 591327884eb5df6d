/*
 * Shows the version as a string-table caption, then " : ", then the given version string.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class GameOption_InfomationPageGameVersionUI : Utility.MonoObject
	{
		[SerializeField]
		private UILabel version_label_ = null;

		public void SetVersion(string version)
		{
			version_label_.text = string.Format ("{0} : {1}", Common.StringTable.Get("KEY_GAMEOPTION_1"), version);
		}
	}
}
