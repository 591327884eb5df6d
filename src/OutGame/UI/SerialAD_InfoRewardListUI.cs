/*
 * Shows the reward set for a reward ID in a fixed list of reward slots, using the first reward
 * table list found for that ID.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// SerialAD 정보 보상 리스트
	/// </summary>
	public class SerialAD_InfoRewardListUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private List<Slot_RewardUI> reward_ui_list_;
		[SerializeField] private bool auto_setting_;
		
		#endregion
		
		#region public methods
		/// <summary>
		/// 입력받은 id로 보상 UI 설정
		/// </summary>
		public void SetRewardID(int id)
		{
			var reward_list = GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataListByID(id);
			// A missing or empty list hides every slot. Otherwise slots fill in order, and rewards
			// beyond the slot count are not shown.
			if (null == reward_list || 0 >= reward_list.Count) {
				HideAll();
				return;
			}
			
			for (int i = 0; i < this.reward_ui_list_.Count; i++) {
				this.reward_ui_list_[i].SetActive(false);
				
				if (i < reward_list.Count) {
					this.reward_ui_list_[i].SetActive(true);
					this.reward_ui_list_[i].SetRewardData(reward_list[i].rewardData);
				}
			}
		}
		
		#endregion
		
		#region private methods
		
		private void HideAll()
		{
			foreach (var v in this.reward_ui_list_) {
				v.SetActive(false);
			}
		}
		
		#endregion
	}
}
