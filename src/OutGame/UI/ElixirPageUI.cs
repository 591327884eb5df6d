/*
 * Drives the elixir page: a PlayMaker FSM plays the open and close sequences, while the page fills
 * a bar status, a simple status, a slot list, a per-elixir status popup and a detail stats list
 * from the selected avatar. Active takes the avatar from AvatarInfoManager and stores the
 * listener, and must run before Refresh or MoveFrame because those read avatar_info_ directly and
 * through children. select_info_ remembers whose popup is open, so Refresh can rebuild it and list
 * items can mark it through IsSelected; Deactive and HideElixirStatus clear it.
 */
using System;

using UnityEngine;

using Common;
using Common.UI;

using Utility;

namespace OutGame.UI {
	public class ElixirPageUI : PageUI {
		[SerializeField] PlayMakerFSM fsm_ = null;
		[SerializeField] GameObject obj_ = null;
		[SerializeField] Elixir_BarStatusUI bar_status_ui_ = null;
		[SerializeField] Elixir_SimpleStatusUI simple_status_ui_ = null;
		[SerializeField] Elixir_ElixirListUI elixir_list_ui_ = null;
		[SerializeField] Elixir_ElixirStatusUI elixir_status_ui_ = null;
		[SerializeField] Elixir_DetailStatsListUI detail_stats_list_ui_ = null;

		AvatarInfo avatar_info_ = null;
		ElixirInfo select_info_ = null;

		ElixirPageEventListener listener_ = null;

		public override PageUIType Type {
			get {
				return PageUIType.Elixir;
			}
		}

		public ElixirPageEventListener listener {
			get {
				return listener_;
			}
		}

		public override void Init() {
			// Hands obj_ to the FSM as its root_object variable and starts it hidden.
			var obj = fsm_.FsmVariables.GetFsmGameObject("root_object");
			obj.Value = obj_;
			obj_.SetActive(false);
		}

		public override void UnInit() {
		}

		public override void Active(PageEventListener listener) {
			fsm_.SendEvent("OPEN_START_SEQ");

			// The as cast yields null when the listener is not an ElixirPageEventListener; child
			// buttons reach it through the listener property.
			listener_ = listener as ElixirPageEventListener;
			avatar_info_ = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			bar_status_ui_.Init(avatar_info_);
			elixir_list_ui_.Init(avatar_info_.elixirSlot);

			FillUI();
		}

		public override void Deactive() {
			select_info_ = null;

			detail_stats_list_ui_.SetActive(false);

			elixir_status_ui_.SetActive(false);

			bar_status_ui_.UnInit();
			elixir_list_ui_.UnInit();

			fsm_.SendEvent("CLOSE_START_SEQ");
		}

		public override void MoveFrame() {
			bar_status_ui_.MoveFrame();
			elixir_list_ui_.MoveFrame();
		}

		public override void Refresh() {
			bar_status_ui_.Refresh();
			elixir_list_ui_.Refresh();
			FillUI();

			// Rebuilds the open popup from the same ElixirInfo so it matches the refreshed page.
			if (select_info_ != null) {
				elixir_status_ui_.Init(select_info_);
			}
		}

		void FillUI() {
			simple_status_ui_.SetName(Utility.MonoSingleton<AccountInfoManager>.instance.userName);
			simple_status_ui_.SetLevel(avatar_info_.level);
			simple_status_ui_.SetBattlePower(avatar_info_.GetBattlePower());
		}

		public void ShowElixirStatus(bool is_left, ElixirInfo info) {
			select_info_ = info;
			elixir_status_ui_.Init(info);
			elixir_status_ui_.SetActive(true);

			// Keeps the popup's x magnitude and sets its sign from the clicked item's side, e.g.
			// an x of 200 or -200 becomes -200 when is_left is true and 200 otherwise.
			elixir_status_ui_.localPosition = new Vector3(((is_left == false) ? 1 : -1) * Mathf.Abs(elixir_status_ui_.localPosition.x), elixir_status_ui_.localPosition.y, elixir_status_ui_.localPosition.z);

			// The list is refreshed so each item redraws its selection marker from the new
			// select_info_.
			elixir_list_ui_.Refresh();
		}

		public void HideElixirStatus() {
			select_info_ = null;
			elixir_status_ui_.SetActive(false);
			elixir_status_ui_.UnInit();
			elixir_list_ui_.Refresh();
		}

		public void ShowDetailStatsView() {
			detail_stats_list_ui_.Init(avatar_info_);
			detail_stats_list_ui_.SetActive(true);
		}

		/// <summary>
		/// Returns false while no elixir is selected.
		/// </summary>
		public bool IsSelected(int uniqued_id) {
			return select_info_ != null && select_info_.uniqueID == uniqued_id;
		}
	}
}
