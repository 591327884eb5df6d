/*
 * Drives the lobby page: a PlayMaker FSM gets obj_ as its root object and plays the open and close
 * sequences, while the page forwards lifecycle calls to each serialized menu group. Active stores
 * the listener, which is null if it is not a LobbyPageEventListener, and initializes the groups;
 * Deactive uninitializes them and drops the listener before the close sequence.
 * RefreshByMenuItemName redraws one menu entry by name without refreshing the whole page.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Common;
using Common.UI;

namespace OutGame.UI {
	public class LobbyPageUI : PageUI {
		[SerializeField]
		PlayMakerFSM fsm_ = null;

		[SerializeField] GameObject obj_ = null;

		[SerializeField] List<Lobby_MenuGroupUI> menu_group_ui_list_;

		[SerializeField]
		bool auto_setting_ = false;

		LobbyPageEventListener listener_ = null;

		public override PageUIType Type {
			get {
				return PageUIType.Lobby;
			}
		}

		public LobbyPageEventListener listener {
			get {
				return listener_;
			}
		}

		public override void Init() {
			var obj = fsm_.FsmVariables.GetFsmGameObject("root_object");
			obj.Value = obj_;
			obj_.SetActive(false);
		}

		public override void UnInit() {
		}

		public override void Active(PageEventListener listener) {
			fsm_.SendEvent("OPEN_START_SEQ");

			listener_ = listener as LobbyPageEventListener;
			foreach (Lobby_MenuGroupUI menu_group_ui in menu_group_ui_list_) {
				menu_group_ui.Init();
			}
		}

		public override void Deactive() {
			foreach (Lobby_MenuGroupUI menu_group_ui in menu_group_ui_list_) {
				menu_group_ui.UnInit();
			}
			listener_ = null;

			fsm_.SendEvent("CLOSE_START_SEQ");
		}

		public override void Refresh() {
			foreach (Lobby_MenuGroupUI menu_group_ui in menu_group_ui_list_) {
				menu_group_ui.Refresh();
			}
		}

		public override void MoveFrame() {
			foreach (Lobby_MenuGroupUI menu_group_ui in menu_group_ui_list_) {
				menu_group_ui.MoveFrame();
			}
		}

		public void RefreshByMenuItemName(string name) {
			foreach (Lobby_MenuGroupUI menu_group_ui in menu_group_ui_list_) {
				// Stops at the first group reporting a match, so with duplicate names across
				// groups only the first item found is refreshed.
				if (menu_group_ui.RefreshByMenuItemName(name) == true) { break; }
			}
		}
	}
}
