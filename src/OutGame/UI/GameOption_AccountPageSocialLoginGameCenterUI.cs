/*
 * A platform row that takes its initial login state from the social manager's isLogin flag, with
 * its title from a string-table key.
 */
using UnityEngine;
using Net.Packets;

namespace OutGame.UI
{
	public class GameOption_AccountPageSocialLoginGameCenterUI : GameOption_AccountPageSocialLoginPlatformUI
	{
		override public string platformName
		{
			get { 
				return Common.StringTable.Get ("KEY_GAMEOPTION_GAMECENTER");
			}
		}

		override public void Init()
		{
			SetLoginState ( Utility.MonoSingleton<Common.SocialManager>.instance.isLogin );
		}

		override public void UnInit()
		{
		}

		override public void OnLoginClick()
		{
		}

		override public void OnLogoutClick()
		{
		}
	}
}
