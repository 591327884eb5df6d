/*
 * Groups lobby menu items and forwards lifecycle calls to each in list order.
 * RefreshByMenuItemName refreshes only the first item whose menuName equals the given name and
 * reports whether one matched, returning false at once for a null or empty name. HasNotify is true
 * as soon as any item reports a notification.
 */
using System.Collections.Generic;

using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Lobby_MenuGroupUI : Utility.MonoObject {
		[SerializeField] List<Lobby_MenuItemUI> item_ui_list_;

		[SerializeField]
		bool auto_setting_ = false;

		public virtual void Init() {
			foreach (Lobby_MenuItemUI item_ui in item_ui_list_) {
				item_ui.Init();
			}
		}

		public virtual void UnInit() {
			foreach (Lobby_MenuItemUI item_ui in item_ui_list_) {
				item_ui.UnInit();
			}
		}

		public virtual void Refresh() {
			foreach (Lobby_MenuItemUI item_ui in item_ui_list_) {
				item_ui.Refresh();
			}
		}

		public virtual void MoveFrame() {
			foreach (Lobby_MenuItemUI item_ui in item_ui_list_) {
				item_ui.MoveFrame();
			}
		}

		public bool RefreshByMenuItemName(string menu_name) {
			if (string.IsNullOrEmpty(menu_name)) { return false; }

			foreach (Lobby_MenuItemUI item_ui in item_ui_list_) {
				if (menu_name == item_ui.menuName) {
					item_ui.Refresh();
					return true;
				}
			}
			return false;
		}

		public bool HasNotify() {
			foreach (Lobby_MenuItemUI item_ui in item_ui_list_) {
				if (item_ui.IsNotify() == true) { return true; }
			}

			return false;
		}
	}
}
