/*
 * Runs the mail screen. On entry it hides the actor, shows the back-button/currency top bar and
 * the mail page, and downloads reward data only once the cached refresh time has passed. Gain
 * actions pull rewards from the mail manager and remove the gained mail. They then refresh the
 * page, show the reward result popup and save the account locally.
 */
using Net;
using Net.Packets;
using System;
using Common.UI;
using Common;
using OutGame.UI;
using Utility;

namespace OutGame.FSM
{
	public class MailState : State<MailState>, MailPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
	{
        private readonly int REFRESH_MINUTE = 5;
		/// <summary>
		/// MinValue means no successful download yet; the field outlives StateLeave, which only
		/// clears page_ui_, so the five-minute throttle spans visits.
		/// </summary>
		private DateTime refresh_time_ = DateTime.MinValue;
		private MailPageUI page_ui_ = null;

		public override int Type
		{
			get
			{
				return (int)OutGameFSMType.Mail;
			}
		}
		
		public override void StateActive()
		{
		}
		
		public override void StateEnter()
		{
      		ActorObject.instance.Show(false);
      		ActorObject.instance.ClearRoation(); // 회전한 상태에서 시작할 수 없으니..;
			TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.BackButton_Currency, this);
			this.page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<MailPageUI>(PageUIType.Mail, this) as MailPageUI;
			if (IsRefreshable())
			{
				DownloadRewardData();
			}
		}
		
		public override void StateLeave()
		{
      		this.page_ui_ = null;
		}
		
		public override void StateMoveFrame()
		{
			if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			{
				OnBack();
			}
		}

		public void OnChargeCurrency(CurrencyType currency_type)
		{
			this.MoveToShop(currency_type);
		}
		
		public void OnBack()
		{
			// Unlike OnHome, the back path also closes all open popups before returning to the
			// lobby.
			PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUIAll();
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}

		public void OnHome()
		{
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}

		public bool OnGain(MailInfo info)
		{
			if (false == info.isGainableReward)
			{
				ToastPopupUI.instance.Show(StringTable.Get("KEY_COMMON_2"));
				return false;
			}
			// The RemoveAfterGainReward option takes the mail out of the list, which is why the
			// page is refreshed only after this call.
			var reward_info_list = AccountInfo<MailInfoManager>.instance.GetMailRewardByMailUID(info.uniqueID, MailGainRewardOption.RemoveAfterGainReward);
			this.page_ui_.Refresh();
			PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI(PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_info_list)));
			AccountInfoManager.instance.SaveToLocal();
			return true;
		}
		
		public void OnGainAll()
		{
			var reward_info_list = AccountInfo<MailInfoManager>.instance.GetMailRewardOfGainableAll(MailGainRewardOption.RemoveAfterGainReward);
			// An empty list means nothing was gainable; a toast is shown and nothing is saved.
			if (0 >= reward_info_list.Count)
			{
				ToastPopupUI.instance.Show(StringTable.Get("KEY_COMMON_2"));
				return;
			}
			
			this.page_ui_.Refresh();
			PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI(PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_info_list)));
			AccountInfoManager.instance.SaveToLocal();
		}

		private bool IsRefreshable()
		{
			// Example: a download that succeeds at 10:00 sets 10:05; entering at 10:03 skips the
			// request, while entering at 10:05 or later sends it.
			return (DateTime.MinValue == this.refresh_time_) || (ServerDateTime.UtcNow >= this.refresh_time_);
		}
		
		private void DownloadRewardData()
		{
			WaitRequestUI.Instance.Show(true);
			NetworkAgent.instance.SendDownloadRewardDataReq(delegate(DownloadRewardDataAck ack){
				WaitRequestUI.Instance.Show(false);
				
				if (ack.errorType == Net.ServerErrorType.None)
				{
					// Set only on success, so a failed request keeps the old time and the next
					// entry retries.
					this.refresh_time_ = ServerDateTime.UtcNow.AddMinutes(this.REFRESH_MINUTE);
					this.page_ui_.Refresh();
					AccountInfoManager.instance.SaveToLocal();
				}
			});			
		}
		
		private void MoveToShop(CurrencyType currency_type)
		{
			State<ShopState>.Instance.shopCategory = ShopCategory.Box;
			State<ShopState>.Instance.subCategory = currency_type.ToString();	
			OutGameFSM.instance.SetNextState(OutGameFSMType.Shop);
		}
	}
}
