/*
 * Purchase notice view for Package shop items. Init shows the icon, name and price, builds the
 * reward list from the reward table, and lays it out in a fixed set of reward slots inside a
 * UIGrid. UnInit forgets the info but keeps the last reward list until the next Init clears it.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// 구매 알림 ItemInfo 정보 (리워드 패키지)
	/// </summary>
	public class PurchaseNotification_PackageInfoUI : PurchaseNotification_ShopInfoUI
	{
		#region member fields
		
		[SerializeField] private UIGrid grid_;
		[SerializeField] private UITexture icon_texture_;
		[SerializeField] private UILabel name_label_;
		[SerializeField] private Common.UI.PriceUI price_ui_;
		[SerializeField] private List<Slot_RewardUI> reward_ui_list_;
		[SerializeField] private bool auto_setting_;
		
		private ShopInfo info_;
		private List<RewardData> reward_data_list_ = new List<RewardData>();
		
		#endregion
		
		#region unity messages
		
		public PurchaseNotification_PackageInfoUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override ShopCategory category
		{
			get
			{
				return ShopCategory.Package;
			}
		}
		
		#endregion
		
		#region public methods
		
		public override void Init(ShopInfo info)
		{
			this.info_ = info;
			
			this.icon_texture_.mainTexture = this.info_.shopTableData.iconTexture;
			this.name_label_.text = this.info_.shopTableData.name;
			
			if (this.info_.priceType == PriceType.Cash) {
				this.price_ui_.SetPrice(info_.priceType, MonoSingleton<IAPAgent>.instance.GetLocalizePriceByProductID(this.info_.shopTableData.productID));
			} else {
				this.price_ui_.SetPrice(this.info_.priceType, this.info_.price);
			}
			
			// Must run after info_ is set, because the reward list is read from its shop table
			// data.
			this.ResetRewardItemList();
			
			for (int i = 0; i < this.reward_ui_list_.Count; i++) {
				this.reward_ui_list_[i].SetActive(false);
				
				if (i >= this.reward_data_list_.Count) {
					continue;
				}
				
				var reward_data = this.reward_data_list_[i];
				
				this.reward_ui_list_[i].SetActive(true);
				this.reward_ui_list_[i].SetRewardData(reward_data);
			}
			
			// The grid is repositioned after all slots change visibility, so it lays out the ones
			// now shown.
			this.grid_.Reposition();
		}
		
		public override void UnInit()
		{
			this.info_ = null;
		}
		
		#endregion
		
		#region private methods
		
		private void ResetRewardItemList()
		{
			// The rewards for rewardID are appended once per rewardCount. A count of 3 with a
			// two-entry reward set gives six entries before Merge runs. A count of 0 leaves the
			// list empty and every slot hidden.
			this.reward_data_list_.Clear();
			
			for (int i = 0; i < this.info_.shopTableData.rewardCount; i++) {
				var reward_table_data_list = Common.GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataListByID(this.info_.shopTableData.rewardID);
				var reward_data = reward_table_data_list.ConvertAll(v => v.rewardData);
				this.reward_data_list_.AddRange(reward_data);
			}
			
			this.reward_data_list_.Merge();
		}
		
		#endregion
	}
}
