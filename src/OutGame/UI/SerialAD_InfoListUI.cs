/*
 * Maps the account's SerialAD entries onto a fixed set of slot views by index, and passes UnInit,
 * Refresh and MoveFrame on to every slot.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// SerialAD 정보 리스트
	/// </summary>
	public class SerialAD_InfoListUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private List<SerialAD_InfoUI> reward_ui_list_;
		[SerializeField] private bool auto_setting_;
		
		#endregion
		
		#region unity messages
		
		public SerialAD_InfoListUI()
		{
		}
		
		#endregion
		
		#region public methods
		
		public void Init()
		{
			for (int i = 0; i < this.reward_ui_list_.Count; i++) {
				this.reward_ui_list_[i].SetActive(false);
				
				// Slots past the number of entries stay hidden, and entries past the last slot get
				// no view. Hidden slots still get the forwarded calls and skip their work while
				// their info is null.
				if (i < AccountInfo<SerialADInfoManager>.instance.GetCountOfSerialADInfo()) {
					this.reward_ui_list_[i].SetActive(true);
					this.reward_ui_list_[i].Init(AccountInfo<SerialADInfoManager>.instance.GetSerialADInfoByIndex(i));
				}
			}
		}
		
		public void UnInit()
		{
			foreach (var v in this.reward_ui_list_) {
				v.UnInit();
			}
		}
		
		public void Refresh()
		{
			foreach (var v in this.reward_ui_list_) {
				v.Refresh();
			}
		}
		
		public void MoveFrame()
		{
			foreach (var v in this.reward_ui_list_) {
				v.MoveFrame();
			}
		}
		
		#endregion
	}
}
