/*
 * Switches the avatar page between the base inventory view and the batch-sale view. The inventory
 * view is always initialized, refreshed and ticked, while the sale view gets Refresh and MoveFrame
 * only while current_view_type_ is BatchSale and is set up or torn down by ChangeViewType.
 * Entering BatchSale hides the inventory status and puts its list into sale mode before showing
 * and initializing the sale view; returning to Base reverses this, uninitializing the sale view
 * before hiding it.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Avatar_ViewControllerUI : Utility.MonoObject {
		[SerializeField] Avatar_ViewControllerInventoryViewUI inventory_view_ui_ = null;
		[SerializeField] Avatar_ViewControllerSaleItemViewUI sale_item_view_ui_ = null;

		AvatarPageViewType current_view_type_ = AvatarPageViewType.Unknown;

		public AvatarPageViewType currentViewType {
			get { return current_view_type_; }
		}

		public void Init() {
			inventory_view_ui_.Init();
		}

		public void UnInit() {
			inventory_view_ui_.UnInit();
		}

		public void Refresh() {
			inventory_view_ui_.Refresh();

			if (current_view_type_ == AvatarPageViewType.BatchSale) {
				sale_item_view_ui_.Refresh();
			}
		}

		public void MoveFrame() {
			inventory_view_ui_.MoveFrame();

			if (current_view_type_ == AvatarPageViewType.BatchSale) {
				sale_item_view_ui_.MoveFrame();
			}
		}

		/// <summary>
		/// Refreshes the sale view whatever the current view type is.
		/// </summary>
		public void RefreshSaleView() {
			inventory_view_ui_.RefreshList();
			sale_item_view_ui_.Refresh();
		}

		public void ChangeViewType(AvatarPageViewType view_type) {
			// The type is stored even for values other than Base and BatchSale, which then change
			// no panels.
			current_view_type_ = view_type;

			switch (view_type) {
			case AvatarPageViewType.Base: {
				ChangeBaseView();
				break;
			}
			case AvatarPageViewType.BatchSale: {
				ChangeBatchSaleView();
				break;
			}
			}
		}

		void ChangeBaseView() {
			inventory_view_ui_.SetActiveStatus(true);
			inventory_view_ui_.ChangeSaleMode(false);

			sale_item_view_ui_.UnInit();
			sale_item_view_ui_.SetActive(false);
		}

		void ChangeBatchSaleView() {
			inventory_view_ui_.SetActiveStatus(false);
			inventory_view_ui_.ChangeSaleMode(true);

			sale_item_view_ui_.SetActive(true);
			sale_item_view_ui_.Init();
		}
	}
}
