/*
 * One slot of the SerialAD list. Init stores the info, writes its name and rewards, and sets which
 * parts show. Refresh recomputes those parts, MoveFrame updates the countdown each frame, and the
 * button passes the info to the owning popup's GainRewardByInfo. UnInit clears the info, after
 * which Refresh and MoveFrame do nothing.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// SerialAD 정보
	/// </summary>
	public class SerialAD_InfoUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private SerialADPopupUI owner_;
		[SerializeField] private SerialAD_InfoNameUI name_ui_;
		[SerializeField] private SerialAD_InfoTimeUI time_ui_;
		[SerializeField] private SerialAD_InfoRewardListUI info_ui_;
		[SerializeField] private GameObject button_obj_;
		[SerializeField] private GameObject disable_obj_; 
		
		private SerialADInfo info_;
		
		#endregion
		
		#region unity messages
		
		public SerialAD_InfoUI()
		{
			
		}
		
		#endregion
		
		#region public methods
		/// <summary>
		/// 입력받은 SerialAD Info를 토대로 정보 설정
		/// </summary>
		public void Init(SerialADInfo info)
		{
			this.info_ = info;
			
			this.name_ui_.SetName(info.name);
			
			this.info_ui_.SetRewardID(info.serialADTableData.rewardID);
			
			this.FillUI();	
		}
		/// <summary>
		/// 정보 리셋
		/// </summary>
		public void UnInit()
		{
			this.info_ = null;
		}
		/// <summary>
		/// UI 내용 새로고침
		/// </summary>
		public void Refresh()
		{
			this.FillUI();
		}
		/// <summary>
		/// UI 프레임별 새로고침
		/// </summary>
		public void MoveFrame()
		{
			if (null == this.info_) {
				return;
			}
			
			if (this.time_ui_.activeSelf) {
				this.time_ui_.SetRemainTime(info_.remainingWaitTime);
				// The bar fills with the time already waited, so a remaining rate of 0.25 gives a
				// fill of 0.75.
				this.time_ui_.SetRemainTimeRate(info_.remainingWaitTimeRate);
			}
		}
		
		#endregion
		
		#region private methods
		
		// UI 내용 채우기
		private void FillUI()
		{
			if (null == this.info_) {
				return;
			}
			
			var selected_info = AccountInfo<SerialADInfoManager>.instance.selectedInfo;
			var is_selected_info = (selected_info.serialADID == this.info_.serialADID);
			
			// Only the selected entry shows a timer while it waits, or the button once the wait
			// has expired. An entry that is not selected shows the disable overlay if its reward
			// was gained, and nothing otherwise.
			this.time_ui_.SetActive(is_selected_info && !this.info_.isExpiredWaitTime);
			this.button_obj_.SetActive(is_selected_info && this.info_.isExpiredWaitTime);
			
			this.disable_obj_.SetActive(!is_selected_info && this.info_.isGainedReward);
		}
		
		#endregion
		
		#region UI delegates
		
		public void OnGainRewardClick()
		{
			this.owner_.GainRewardByInfo(this.info_);
		}
		
		#endregion
	}
}
