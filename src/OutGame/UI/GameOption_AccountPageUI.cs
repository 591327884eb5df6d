/*
 * The account page of the game options. Init shows the account manager's guest ID and sets up the
 * social login rows, and UnInit releases those rows.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class GameOption_AccountPageUI : GameOption_PageUI
	{
		[SerializeField]
		private GameOption_AccountPageGuestIDUI guest_id_ui_ = null;

		[SerializeField]
		private GameOption_AccountPageSocialLoginUI social_login_ui_ = null;


		override public GameOptionPopupType popupType
		{
			get {
				return GameOptionPopupType.Account;
			}
		}

		override public void Init()
		{
			guest_id_ui_.SetGuestID (Utility.MonoSingleton<Common.AccountInfoManager>.instance.guestID, Utility.MonoSingleton<Common.AccountInfoManager>.instance.userID);
			social_login_ui_.Init ();
		}

		override public void UnInit()
		{
			social_login_ui_.UnInit ();
		}
	}
}
