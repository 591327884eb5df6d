/*
 * Base row for one social login platform; subclasses supply the platform name and the click
 * handling.
 */
using UnityEngine;
using Common.UI;

namespace OutGame.UI
{
	public class GameOption_AccountPageSocialLoginPlatformUI : Utility.MonoObject
	{
		[SerializeField]
		private UILabel state_label_ = null;

		[SerializeField]
		private UIToggleObjects login_toggle_object_ = null;


		virtual public string platformName
		{
			get { 
				return string.Empty;
			}
		}

		virtual public void Init()
		{
		}

		virtual public void UnInit()
		{
		}

		virtual public void OnLoginClick()
		{
		}

		virtual public void OnLogoutClick()
		{
		}

		/// <summary>
		/// The label reads the platform name, a space, then one of two string-table texts chosen by
		/// is_login, and the toggle gets the same flag.
		/// </summary>
		public void SetLoginState(bool is_login)
		{
			state_label_.text = string.Format ("{0} {1}", platformName, ((true == is_login) ? Common.StringTable.Get("KEY_GAMEOPTION_4") : Common.StringTable.Get("KEY_GAMEOPTION_5") ) );
			login_toggle_object_.Set (is_login);
		}
	}
}
