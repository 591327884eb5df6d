/*
 * Lobby entry for the selected serial-ad offer. FillUI runs on Init and Refresh. It shows the
 * reward button once the wait time has expired and the countdown while it has not, plus the first
 * reward row for the offer's reward ID. MoveFrame updates the countdown each frame while it is
 * visible. A click opens the serial-ad popup, which calls Refresh when it reports a gained reward.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public class Lobby_SerialADGroupItemUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;
		[SerializeField] GameObject reward_button_obj_ = null;
		[SerializeField] Lobby_SerialADGroupItemTimeUI time_ui_;
		[SerializeField] Slot_RewardUI reward_ui_ = null;

		public override string menuName
		{
			get { return "SerialAD"; }
		}

		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
			FillUI();
		}

		public override void UnInit()
		{
		}

		public override void Refresh()
		{
			FillUI();
		}

		public override void MoveFrame()
		{
			// Ticks only while waiting; once FillUI hides the countdown, the label is left alone.
			if ( time_ui_.activeSelf ) {
				time_ui_.SetRemainTime( AccountInfo<SerialADInfoManager>.instance.selectedInfo.remainingWaitTime );
			}
		}

		private void FillUI()
		{
			notification_obj_.SetActive( this.IsNotify() );
			// The reward button and the countdown use the same flag, negated, so exactly one of
			// them is visible.
			reward_button_obj_.SetActive( AccountInfo<SerialADInfoManager>.instance.selectedInfo.isExpiredWaitTime );
			time_ui_.SetActive( !AccountInfo<SerialADInfoManager>.instance.selectedInfo.isExpiredWaitTime );

			RewardTableData reward_data = GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataByID(
				AccountInfo<SerialADInfoManager>.instance.selectedInfo.serialADTableData.rewardID
			);

			// Hidden first, so a missing reward row leaves no reward from an earlier fill on
			// screen.
			reward_ui_.SetActive( false );
			if ( reward_data != null ) {
				reward_ui_.SetActive( true );
				reward_ui_.SetRewardData( reward_data.rewardData );
			}
		}
		
		public override bool IsNotify()
		{
			return AccountInfo<SerialADInfoManager>.instance.selectedInfo.isExpiredWaitTime;
		}

		public override void OnMenuClick()
		{
			SerialADPopupUI popup_ui = PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI<SerialADPopupUI>(
				PopupUIType.SerialAD, Params.empty
			);
			popup_ui.onGainReward += Refresh;
		}

		/// <summary>
		/// Gain button handler; the claim itself is left to the page listener.
		/// </summary>
		public void OnGainRewardFromSelectedSerialADClick()
		{
			owner_.listener.OnGainRewardFromSelectedSerialAD();
		}
	}
}
