/*
 * A platform row that starts logged out on Init and whose login and logout clicks switch the
 * displayed state directly.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class GameOption_AccountPageSocialLoginFaceboockUI : GameOption_AccountPageSocialLoginPlatformUI
	{
		override public string platformName
		{
			get { 
				return Common.StringTable.Get ("KEY_GAMEOPTION_FACEBOOK");
			}
		}

		override public void Init()
		{
			SetLoginState (false);
		}

		override public void UnInit()
		{
		}

		override public void OnLoginClick()
		{
			SetLoginState (true);
		}

		override public void OnLogoutClick()
		{
			SetLoginState (false);
		}
	}
}
