/*
 * Information page of the game option popup. Init shows the running application version and sets
 * up the coupon section, except on the iPhone player, where that section is hidden instead. UnInit
 * applies the same platform check, so the coupon section is only torn down where it was set up.
 * The click handlers either collect account, login and device details into labelled pairs for a
 * bug report, or call publishing helpers that open outside pages.
 */
using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 게임 옵션 팝업 UI. (정보)
	/// </summary>
	public class GameOption_InfomationPageUI : GameOption_PageUI {

		//! UI.
		[SerializeField] private GameOption_InfomationPageGameVersionUI game_version_ui_;
		[SerializeField] private GameOption_InfomationPageCouponUI coupon_ui_;

		/// <summary>
		/// 팝업 타입.
		/// </summary>
		public override GameOptionPopupType popupType {
			// The option popup's CheckSelectedTab compares this value with its current type to
			// decide whether this page is shown.
			get { return GameOptionPopupType.Infomation; }
		}

		//! 초기화.
		public override void Init() {
			//! 게임 버전 설정.
			game_version_ui_.SetVersion(Application.version);

			//! 쿠폰 초기화.
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				coupon_ui_.Init();
			}
			else {
				// On iPhone the coupon section is hidden but never initialized, which is why
				// UnInit skips it on that platform.
				coupon_ui_.SetActive(false);
			}
		}

		//! 제거.
		public override void UnInit() {
			//! 쿠폰 초기화.
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				coupon_ui_.UnInit();
			}
		}

		public void OnContactUsClick() {
			var machine_id = Utility.MonoSingleton<Common.AccountInfoManager>.instance.userID.ToString();
			// This default identity pair uses the account user ID. It is replaced below while a
			// social login is active, so exactly one ID pair goes into the report.
			var user_info = Utility.Tuple.Create("Guest ID", machine_id);
			if (Utility.MonoSingleton<Common.SocialManager>.instance.isLogin) {
				user_info = Utility.Tuple.Create("GooglePlay ID", Utility.MonoSingleton<Common.SocialManager>.instance.userID);
			}
			var subject = string.Format("Stormborne3 Bug, Seggestion message from {0}", Utility.MonoSingleton<Common.AccountInfoManager>.instance.userName);
			var message = Common.StringTable.Get("KEY_BUGREPORT_MESSAGE");
			Common.Publishing.SendBugReport(
				subject, message,
				Utility.Tuple.Create("User Nickname", Utility.MonoSingleton<Common.AccountInfoManager>.instance.userName),
				user_info,
				Utility.Tuple.Create("Device Model", SystemInfo.deviceModel),
				Utility.Tuple.Create("Device OS", SystemInfo.operatingSystem),
				Utility.Tuple.Create("Device Type", SystemInfo.deviceType.ToString()),
				Utility.Tuple.Create("Processor", SystemInfo.processorType),
				Utility.Tuple.Create("System Memory", SystemInfo.systemMemorySize.ToString()),
				Utility.Tuple.Create("GraphicDevice", SystemInfo.graphicsDeviceName),
				Utility.Tuple.Create("Game Version", Application.version)
			);
		}

		public void OnRecommandClick() {
			Common.Publishing.OpenMarketPage();
		}

		public void OnPrivacyPolicyClick() {
			Common.Publishing.OpenPrivacyPolicyPage();
		}

		public void OnTermsOfUseClick() {
			Common.Publishing.OpenTermsOfUsePage();
		}
	}

} // namespace OutGame.UI
