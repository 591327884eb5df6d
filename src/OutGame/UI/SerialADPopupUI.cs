/*
 * Popup for a sequence of ad rewards. Active subscribes to the account-level wait-expiry event,
 * fills the list and opens. Deactive undoes the subscription and the list and then closes, so the
 * two must stay paired or expiry would keep refreshing a closed popup. MoveFrame and Refresh are
 * passed on to the list. GainRewardByInfo runs the confirm, watch-ad and reward flow that a slot's
 * button starts.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Common.UI;
	using Utility;
	
	public class SerialADPopupUI : PopupUI
	{
		#region nested types
		
		public delegate void OnGainReward();
		#endregion
		
		#region member fields
		
		[SerializeField] private GameObject root_object_;
		[SerializeField] private GameObject disable_obj_;
		[SerializeField] private PlayMakerFSM fsm_;
		[SerializeField] private SerialAD_InfoListUI reward_list_ui_;
		
		#endregion
		
		#region events
		
		public event OnGainReward onGainReward;
		
		#endregion
		
		#region unity messages
		
		public SerialADPopupUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override PopupUIType Type
		{
			get
			{
				return PopupUIType.SerialAD;
			}
		}
		
		#endregion
		
		#region public methods
		
		public override void Init()
		{
			var root_object_fsm = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
			root_object_fsm.Value = this.root_object_;
			
			var disable_object_fsm = this.fsm_.FsmVariables.GetFsmGameObject("disable_object");
			disable_object_fsm.Value = this.disable_obj_;
			
			this.root_object_.SetActive(false);
		}
		
		public override void UnInit()
		{			
		}
		
		public override void Active(Params param)
		{
			AccountInfo<SerialADInfoManager>.instance.onExpiredWaitTime += this.OnExpiredWaitTimeFromSerialADRecevie;
			this.reward_list_ui_.Init();
			
			// Clears subscribers left from an earlier opening, so onGainReward handlers must be
			// added after Active.
			this.onGainReward = null;
			
			this.fsm_.SendEvent("OPEN_START_SEQ");
		}
		
		public override void Deactive()
		{
			AccountInfo<SerialADInfoManager>.instance.onExpiredWaitTime -= this.OnExpiredWaitTimeFromSerialADRecevie;
			this.reward_list_ui_.UnInit();
			
			this.fsm_.SendEvent("CLOSE_START_SEQ");
		}
		
		public override void MoveFrame()
		{
			this.reward_list_ui_.MoveFrame();
		}
		
		public override void Refresh()
		{
			this.reward_list_ui_.Refresh();
		}
		
		#endregion
		
		#region event receive methods
		
		private void OnExpiredWaitTimeFromSerialADRecevie(SerialADInfo info)
		{
			// Refreshing when a wait time expires lets the selected slot swap its timer for the
			// reward button.
			this.Refresh();
		}
		
		#endregion
		
		#region public methods
		
		public void GainRewardByInfo(SerialADInfo info)
		{
			// Nothing happens until the confirmation box is accepted. Only then are the ad
			// handlers registered through the Once events, and the wait indicator covers the time
			// the ad takes.
			MessageBoxUI.instance.onOKOnce += delegate {
				WaitRequestUI.Instance.Show(true);

				MonoSingleton<AdvertisementManager>.instance.onSuccessOnce += () => {
					WaitRequestUI.Instance.Show(false);
				
					var reward_list = AccountInfo<SerialADInfoManager>.instance.GetSerialADRewardListByID(info.serialADID);

					// An empty reward list ends the flow with only the wait indicator hidden.
					// Otherwise the next entry is selected before Refresh so the slots redraw with
					// the new selection. The list is then handed to RewardGainResultPopupUI, which
					// filters and sorts it in place.
					if (0 < reward_list.Count) {
						//serialAD 갱신
						AccountInfo<SerialADInfoManager>.instance.SelectNextSerialAD();
						this.Refresh();
						
						//팝업창 출력
						PopupUIManager.Instance.OpenPopupUI(PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_list)));
						
						if (this.onGainReward != null) {
							this.onGainReward();
							this.onGainReward = null;
						}
					}
				};
				
				MonoSingleton<AdvertisementManager>.instance.onFailOnce += () => {
					WaitRequestUI.Instance.Show(false);
					Common.UI.MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_9"), MessageBoxType.Ok);
				};
				
				MonoSingleton<AdvertisementManager>.instance.Show(ADType.All);
			};
			MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_8"), MessageBoxType.Ok_Cancel);
		}
		
		#endregion
		
		#region UI delegates
		
		public void OnHideClick()
		{
			PopupUIManager.Instance.ClosePopupUI(PopupUIType.SerialAD);
		}
		
		#endregion
	}
}
