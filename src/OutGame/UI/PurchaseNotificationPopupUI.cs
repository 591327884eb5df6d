/*
 * Purchase confirmation popup that shows one shop item through the child view matching its
 * category. Init binds the panel and its disable object into the FSM and hides the panel. Active
 * reads the ShopInfo from the params, activates and fills the matching children, and starts the
 * opening sequence. Deactive releases every child, drops onPurchase subscribers and starts the
 * closing sequence. Both buttons close the popup through PopupUIManager, and only the purchase
 * button raises onPurchase first.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Common.UI;
	using Utility;
	
	public class PurchaseNotificationPopupUI : PopupUI
	{
		#region nested types
		
		public delegate void OnPurchase();
		
		#endregion
		
		#region member fields
		
		[SerializeField] private PlayMakerFSM fsm_;
		[SerializeField] private GameObject obj_;
		[SerializeField] private GameObject disable_obj_;
		[SerializeField] private List<PurchaseNotification_ShopInfoUI> shop_info_ui_list_;
		[SerializeField] private bool auto_setting_;
		
		#endregion
		
		#region events
		
		public event OnPurchase onPurchase;
		
		#endregion
		
		#region unity messages
		
		public PurchaseNotificationPopupUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override PopupUIType Type
		{
			get
			{
				return PopupUIType.PurchaseNotification;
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
			// The "info" entry must hold a ShopInfo; any other type makes this cast throw.
			var shop_info = (ShopInfo)param["info"];
			
			foreach (var v in this.shop_info_ui_list_) {
				v.SetActive(false);
				
				if (shop_info.category == v.category) {
					v.SetActive(true);
					v.Init(shop_info);
				}
			}
			
			this.fsm_.SendEvent("OPEN_START_SEQ");
		}
		
		public override void Deactive()
		{
			foreach (var v in this.shop_info_ui_list_) {
				v.UnInit();
			}
			
			this.onPurchase = null;
			
			this.fsm_.SendEvent("CLOSE_START_SEQ");
		}
		
		public override void MoveFrame()
		{
		}
		
		public override void Refresh()
		{
		}
		
		#endregion
		
		#region UI delegates
		
		public void OnPurchaseClick()
		{
			// The handler runs at most once per subscription, because it is cleared here and again
			// in Deactive.
			if (this.onPurchase != null) {
				this.onPurchase();
				this.onPurchase = null;
			}
			
			PopupUIManager.Instance.ClosePopupUI(PopupUIType.PurchaseNotification);
		}
		
		public void OnHideClick()
		{
			PopupUIManager.Instance.ClosePopupUI(PopupUIType.PurchaseNotification);
		}
		
		#endregion
	}
}
