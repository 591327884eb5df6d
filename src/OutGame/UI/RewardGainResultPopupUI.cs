/*
 * Shows gained rewards one page at a time. Active drops entries marked NotGained, sorts the rest
 * by item ID, appends them as RewardData to reward_data_list_ and shows the first page. Each hide
 * click shows the next page, and once the list is empty the popup closes itself through
 * PopupUIManager. Init binds the FSM objects and hides the panel, and Deactive starts the closing
 * sequence.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Common.UI;
	using Utility;
	
	public class RewardGainResultPopupUI : PopupUI
	{
		#region member fields
		
		[SerializeField] private PlayMakerFSM fsm_;
		[SerializeField] private UIGrid grid_;
		[SerializeField] private List<Slot_RewardUI> reward_ui_list_;
		[SerializeField] private GameObject obj_;
		[SerializeField] private GameObject disable_obj_; 
		[SerializeField] private bool auto_setting_;
		
		private List<RewardData> reward_data_list_ = new List<RewardData>();
		
		#endregion
		
		#region unity messages
		
		public RewardGainResultPopupUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override PopupUIType Type
		{
			get
			{
				return PopupUIType.RewardGainResult;
			}
		}
		
		#endregion
		
		#region public methods
		
		public override void Init()
		{
			var root_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
			root_object.Value = obj_;
			
			var disable_object = fsm_.FsmVariables.GetFsmGameObject("disable_object");
			disable_object.Value = disable_obj_;
			
			this.obj_.SetActive(false);
		}
		
		public override void UnInit()
		{
		}
		
		public override void Active(Params param)
		{
			// RemoveAll and Sort work on the caller's list, so whoever passed it sees it filtered
			// and reordered.
			var reward_info_list = (List<RewardInfo>)param["reward_info_list"];
			reward_info_list.RemoveAll(v => RewardGainType.NotGained == v.gainType);
			reward_info_list.Sort((lhs, rhs) => { return lhs.itemID.CompareTo(rhs.itemID); });
			
			this.reward_data_list_.AddRange(reward_info_list.ConvertAll(v => new RewardData(v.itemID, v.count)));
			this.reward_data_list_.Merge();
			
			this.CheckShowableRewardList();
			
			this.fsm_.SendEvent("OPEN_START_SEQ");
		}
		
		public override void Deactive()
		{
			this.fsm_.SendEvent("CLOSE_START_SEQ");
		}
		
		public override void MoveFrame()
		{
			
		}
		
		public override void Refresh()
		{
		}
		
		#endregion
		
		#region private methods
		
		private void CheckShowableRewardList()
		{
			// Running out of entries closes the popup. This happens on the first call when nothing
			// was gained, or on a later hide click.
			if (0 >= this.reward_data_list_.Count) {
				PopupUIManager.Instance.ClosePopupUI(PopupUIType.RewardGainResult);
				return;
			}

			var i = 0; //count
			
			for (int j = 0; j < this.reward_ui_list_.Count; j++) {
				reward_ui_list_[j].SetActive(false);
				
				if (j < this.reward_data_list_.Count) {
					i++;
					
					reward_ui_list_[j].SetActive(true);
					reward_ui_list_[j].SetRewardData(this.reward_data_list_[j]);
				}
			}
			
			// Shown entries are dropped so the next call starts at the next page. With 7 rewards
			// and 5 slots, the first call shows 5 and leaves 2, the second shows 2, and a third
			// call closes the popup.
			this.reward_data_list_.RemoveRange(0, i); //count만큼 처리했으므로 삭제
			this.grid_.Reposition();
		}
		
		#endregion
		
		#region UI delegates
		
		public void OnHideClick()
		{
			this.CheckShowableRewardList();
		}
		
		#endregion
	}
}
