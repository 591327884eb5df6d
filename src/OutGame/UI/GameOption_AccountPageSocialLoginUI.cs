/*
 * Builds the social login list. It hides the game center row, initializes the other two rows, then
 * repositions the grid so the layout reflects the hidden row. UnInit mirrors the two initialized
 * rows.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class GameOption_AccountPageSocialLoginUI : Utility.MonoObject
	{
		[SerializeField]
		private UIGrid grid_ = null;

		[SerializeField]
		private GameOption_AccountPageSocialLoginGooglePlayUI google_play_ui_ = null;

		[SerializeField]
		private GameOption_AccountPageSocialLoginGameCenterUI gamecenter_ui_ = null;

		[SerializeField]
		private GameOption_AccountPageSocialLoginFaceboockUI facebook_ui_ = null;


		public void Init()
		{
			gamecenter_ui_.SetActive ( false );
			google_play_ui_.Init ();
			facebook_ui_.Init ();

			grid_.Reposition ();
		}

		public void UnInit()
		{
			google_play_ui_.UnInit ();
			facebook_ui_.UnInit ();
		}
	}
}
