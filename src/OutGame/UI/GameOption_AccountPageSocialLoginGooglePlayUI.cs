/*
 * Links the account to a social login. A login click signs in through the social manager and then
 * sends the resulting user ID to the server. The server's reply decides whether the row shows
 * logged in, offers to leave the scene, or logs out.
 */
using UnityEngine;
using Net;
using Net.Packets;

namespace OutGame.UI
{
	public class GameOption_AccountPageSocialLoginGooglePlayUI : GameOption_AccountPageSocialLoginPlatformUI
	{
		override public string platformName
		{
			get { 
				return Common.StringTable.Get ("KEY_GAMEOPTION_GOOGLE");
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
			// A failed sign-in only shows a message, and the server is not contacted.
			Utility.MonoSingleton<Common.SocialManager>.instance.Login ((bool success) => {
				if ( true == success ) {
					Utility.MonoSingleton<Common.NetworkAgent>.instance.SendLinkGooglePlusIDReq ( Utility.MonoSingleton<Common.SocialManager>.instance.userID, (LinkGooglePlayIDAck ack) => {
						// Error types not handled below leave the row unchanged.
						switch( ack.errorType ) {
						case ServerErrorType.None:
						{
							SetLoginState ( true );
							break;
						}
						case ServerErrorType.FailedDifferentGoogleAccount:
						{
							// The handlers are attached before Show. OK moves the out-game FSM to
							// the leave state with scene type CI, and Cancel logs out.
							Common.UI.MessageBoxUI.instance.onOKOnce += () => {
								Utility.State<OutGame.FSM.LeaveState>.Instance.sceneType = OutGame.FSM.SceneType.CI;	
								OutGame.FSM.OutGameFSM.instance.SetNextState( OutGame.FSM.OutGameFSMType.Leave, true );
							};
							Common.UI.MessageBoxUI.instance.onCancelOnce += OnLogoutClick;
							Common.UI.MessageBoxUI.instance.Show( Common.StringTable.Get("KEY_GAMEOPTION_31"), Common.UI.MessageBoxType.Ok_Cancel, "default" );
							break;
						}
						case ServerErrorType.FailedOtherGoogleAccountLinked:
						{
							// Logs out, then shows the linked-account message.
							OnLogoutClick();
							Common.UI.MessageBoxUI.instance.Show( Common.StringTable.Get("KEY_GAMEOPTION_32"), Common.UI.MessageBoxType.Ok, "default" );
							break;
						}
						}
					} );
				} else {
					Common.UI.MessageBoxUI.instance.Show( Common.StringTable.Get("KEY_GAMEOPTION_33"), Common.UI.MessageBoxType.Ok, "default" );
				}
			} );
		}

		override public void OnLogoutClick()
		{
			// The row switches to logged out only when the logout succeeds.
			Utility.MonoSingleton<Common.SocialManager>.instance.Logout( (bool success) => {
				if ( true == success ) {
					SetLoginState( false );
				}
			} );
		}
	}
}
