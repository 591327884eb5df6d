/*
 * Redeems coupons from the options page. A click normalizes the typed code and rejects a malformed
 * one with a message; otherwise it shows the wait indicator and sends the code to the server. The
 * shared static callback hides the indicator, then either opens the reward result popup or shows
 * the message for the server's error type.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Net.Packets;

namespace OutGame.UI
{
	public class GameOption_InfomationPageCouponUI : Utility.MonoObject
	{
		[SerializeField]
		private UIInput coupon_input_ = null;	

		/// <summary>
		/// Static, so it captures no instance and one delegate serves every request. Error types
		/// not listed only hide the wait indicator.
		/// </summary>
		private static readonly System.Action<CouponRewardAck, List<Common.RewardInfo>> DELEGATE_ACTION_IN_ON_USE_COUPON_CLICK = (CouponRewardAck ack, List<Common.RewardInfo> reward_info_list) => {
			Common.UI.WaitRequestUI.Instance.Show (false);

			switch (ack.errorType) {
			case ServerErrorType.None:
			{
				Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI (PopupUIType.RewardGainResult, new Utility.Params(
					new Utility.ParamsData("reward_info_list", reward_info_list)
				));
				break;
			} 
			case ServerErrorType.FailedNotFoundCouponID:
			{
				Common.UI.MessageBoxUI.instance.Show ( Common.StringTable.Get("KEY_SERVER_ERROR_NOT_FOUND_COUPONID"), Common.UI.MessageBoxType.Ok, "default" );
				break;
			} 
			case ServerErrorType.FailedInvalidCouponTime:
			{
				Common.UI.MessageBoxUI.instance.Show ( Common.StringTable.Get("KEY_SERVER_ERROR_INVALID_COUPON_TIME"), Common.UI.MessageBoxType.Ok, "default" );
				break;
			} 
			case ServerErrorType.FailedUnusableCouponID:
				Common.UI.MessageBoxUI.instance.Show ( Common.StringTable.Get("KEY_SERVER_ERROR_UNUSEABLE_COUPONID"), Common.UI.MessageBoxType.Ok, "default" );
				break;
			case ServerErrorType.FailedUsedCouponID:
				Common.UI.MessageBoxUI.instance.Show ( Common.StringTable.Get("KEY_SERVER_ERROR_USEDCOUPONID"), Common.UI.MessageBoxType.Ok, "default" );
				break;
			case ServerErrorType.FailedUsedPromotion:
				Common.UI.MessageBoxUI.instance.Show ( Common.StringTable.Get("KEY_SERVER_ERROR_USEDPROMOTION"), Common.UI.MessageBoxType.Ok, "default" );
				break;
			default:
				break;
			}	
		};


		public void Init()
		{
		}

		public void UnInit()
		{
		}


		/// <summary>
		/// Returns an empty string unless exactly 16 ASCII letters or digits remain. Example: "abcd
		/// efgh-ijkl mnop" strips to "abcdefghijklmnop" and is upper-cased. Dashes inserted at 4, 9
		/// and 14 (each index counting the earlier dashes) then yield "ABCD-EFGH-IJKL-MNOP".
		/// </summary>
		private string GetCouponIDFromInput(string input)
		{
			string out_string = input;
			out_string = out_string.Trim ();
			out_string = System.Text.RegularExpressions.Regex.Replace (out_string, @"[^0-9a-zA-Z]+", string.Empty, System.Text.RegularExpressions.RegexOptions.Singleline);
			if (16 != out_string.Length) {
				return string.Empty;
			}
			out_string = out_string.ToUpper ();
			out_string = out_string.Insert (4, "-");
			out_string = out_string.Insert (9, "-");
			out_string = out_string.Insert (14, "-");
			return out_string;
		}


		public void OnUseCouponClick()
		{
			string coupon_id = GetCouponIDFromInput ( coupon_input_.value );
			if (true == string.IsNullOrEmpty (coupon_id)) {
				// Empties the field and its label before showing the invalid-code message.
				coupon_input_.value = string.Empty;
				coupon_input_.UpdateLabel ();
				Common.UI.MessageBoxUI.instance.Show ( Common.StringTable.Get("KEY_GAMEOPTION_2"), Common.UI.MessageBoxType.Ok, "default" );
				return;
			}

			// The indicator stays up until the static callback hides it on whatever reply arrives.
			Common.UI.WaitRequestUI.Instance.Show ( true );
			Utility.MonoSingleton<Common.NetworkAgent>.instance.SendCouponRewardReq ( coupon_id, DELEGATE_ACTION_IN_ON_USE_COUPON_CLICK );
		}
	}
}
