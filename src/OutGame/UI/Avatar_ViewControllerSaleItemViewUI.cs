/*
 * Wraps the batch-sale list and its status panel, forwarding lifecycle calls to both with the list
 * first. OnHideClick asks the owning avatar page to switch back to the Base view, which is how
 * this view closes itself.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Avatar_ViewControllerSaleItemViewUI : Utility.MonoObject {
		[SerializeField] AvatarPageUI owner_ = null;
		[SerializeField] Avatar_SaleItemListUI list_ui_ = null;
		[SerializeField] Avatar_SaleItemStatusUI status_ui_ = null;

		public void Init() {
			list_ui_.Init();
			status_ui_.Init();
		}

		public void UnInit() {
			list_ui_.UnInit();
			status_ui_.UnInit();
		}

		public void Refresh() {
			list_ui_.Refresh();
			status_ui_.Refresh();
		}

		public void MoveFrame() {
			list_ui_.MoveFrame();
			status_ui_.MoveFrame();
		}

		public void OnHideClick() {
			owner_.ChangeViewType(AvatarPageViewType.Base);
		}
	}
}
