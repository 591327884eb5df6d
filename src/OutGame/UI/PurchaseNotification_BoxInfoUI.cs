/*
 * Purchase notice view for Box shop items, picked by the popup through its category. Init sets the
 * icon texture, one label with the name and short description joined by a space, the description
 * and the price. UnInit forgets the info.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// 구매 알림 ItemInfo 정보 (가챠 상자)
	/// </summary>
	public class PurchaseNotification_BoxInfoUI : PurchaseNotification_ShopInfoUI
	{
		#region member fields
		
		[SerializeField] private UITexture icon_texture_;
		[SerializeField] private UILabel name_and_short_desc_label_;
		[SerializeField] private UILabel description_label_;
		[SerializeField] private Common.UI.PriceUI price_ui_;
		
		private ShopInfo info_;
		
		#endregion
		
		#region unity messages
		
		public PurchaseNotification_BoxInfoUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override ShopCategory category
		{
			get
			{
				return ShopCategory.Box;
			}
		}
		
		#endregion
		
		#region public methods
		
		public override void Init(ShopInfo info)
		{
			this.info_ = info;

			this.icon_texture_.mainTexture = this.info_.shopTableData.iconTexture;
			this.name_and_short_desc_label_.text = string.Format("{0} {1}", this.info_.shopTableData.name, this.info_.shopTableData.shortDescription);
			this.description_label_.text = this.info_.shopTableData.description;
			
			// A Cash price uses the localized store string from IAPAgent for the product ID, so it
			// carries the store's formatting. Other price types pass the raw price to PriceUI.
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
