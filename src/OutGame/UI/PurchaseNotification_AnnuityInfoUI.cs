/*
 * Purchase notice view for Annuity shop items, chosen by PurchaseNotificationPopupUI through its
 * category. Init copies both descriptions from the shop table data and sets the price. UnInit only
 * forgets the stored info.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// 구매 알림 ItemInfo 정보 (정액제)
	/// </summary>
	public class PurchaseNotification_AnnuityInfoUI : PurchaseNotification_ShopInfoUI
	{
		#region member fields
		
		[SerializeField] private UILabel short_description_label_;
		[SerializeField] private UILabel description_label_;
		[SerializeField] private Common.UI.PriceUI price_ui_;
		
		private ShopInfo info_;
		
		#endregion
		
		#region unity messages
		
		public PurchaseNotification_AnnuityInfoUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override ShopCategory category
		{
			get
			{
				return ShopCategory.Annuity;
			}
		}
		
		#endregion
		
		#region public methods
		
		public override void Init(ShopInfo info)
		{
			this.info_ = info;
			
			this.short_description_label_.text = this.info_.shopTableData.shortDescription;
			this.description_label_.text = this.info_.shopTableData.description;
			
			// A Cash price shows the store's localized price string from IAPAgent for the product
			// ID. Every other price type shows the numeric price field with its type.
			if (this.info_.priceType == PriceType.Cash) {
				this.price_ui_.SetPrice(this.info_.priceType, MonoSingleton<IAPAgent>.instance.GetLocalizePriceByProductID(this.info_.shopTableData.productID));
			} else {
				this.price_ui_.SetPrice(this.info_.priceType, this.info_.price);
			}
		}
		
		public override void UnInit()
		{
			this.info_ = null;
		}
		
		#endregion
	}
}
