/*
 * Composes the inventory view from a tab list, a page list and a status panel, forwarding Init,
 * UnInit, Refresh and MoveFrame to all three in that order. Init sets the tracked type to Weapon
 * and initializes the children before calling SelectTab, so the tab list is set up when the tab is
 * picked. Sale mode, list refresh and page selection go only to the page list, and status
 * visibility only to the status panel.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Avatar_ViewControllerInventoryViewUI : Utility.MonoObject {
		[SerializeField] Avatar_InventoryTabListUI    tab_list_ui_    = null;
		[SerializeField] Avatar_InventoryPageListUI   page_list_ui_   = null;
		[SerializeField] Avatar_InventoryStatusUI     status_ui_      = null;

		/// <summary>
		/// Holds the tab chosen in Init; UnInit returns it to Unknown.
		/// </summary>
		ItemInventoryType type_ = ItemInventoryType.Unknown;

		public void Init() {
			type_ = ItemInventoryType.Weapon;

			tab_list_ui_.Init();
			page_list_ui_.Init();
			status_ui_.Init();

			tab_list_ui_.SelectTab(type_);
		}

		public void UnInit() {
			type_ = ItemInventoryType.Unknown;

			tab_list_ui_.UnInit();
			page_list_ui_.UnInit();
			status_ui_.UnInit();
		}

		public void Refresh() {
			tab_list_ui_.Refresh();
			page_list_ui_.Refresh();
			status_ui_.Refresh();
		}

		public void MoveFrame() {
			tab_list_ui_.MoveFrame();
			page_list_ui_.MoveFrame();
			status_ui_.MoveFrame();
		}

		public void RefreshList() {
			page_list_ui_.RefreshList();
		}

		public void ChangeSaleMode(bool sale_mode) {
			page_list_ui_.ChangeSaleMode(sale_mode);
		}

		public void SetActiveStatus(bool active) {
			status_ui_.SetActive(active);
		}

		/// <summary>
		/// Goes to the page list rather than the tab list, and leaves type_ unchanged.
		/// </summary>
		public void SelectInventoryType(ItemInventoryType type) {
			page_list_ui_.SelectPage(type);
		}
	}
}
