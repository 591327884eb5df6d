/*
 * Pairs the stats list with the limit-break button for one avatar. Init stores the avatar and
 * fills both; Refresh reads the stored avatar's elixirSlot again, so it relies on Init having run
 * and UnInit not having nulled info_ since. The details button opens the page's detail stats view.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_BarStatusUI : Utility.MonoObject {
		[SerializeField] ElixirPageUI owner_ = null;
		[SerializeField] Elixir_BarStatusStatsListUI list_ui_ = null;
		[SerializeField] Elixir_BarStatusButtonUI button_ui_ = null;

		AvatarInfo info_ = null;

		public void Init(AvatarInfo info) {
			info_ = info;

			list_ui_.Init();

			FillUI();
		}

		public void UnInit() {
			info_ = null;

			list_ui_.UnInit();
		}

		public void Refresh() {
			list_ui_.Refresh();

			FillUI();
		}

		public void MoveFrame() {
			list_ui_.MoveFrame();
		}

		void FillUI() {
			button_ui_.SetSlot(info_.elixirSlot);
		}

		public void OnShowDetalStatsView() {
			owner_.ShowDetailStatsView();
		}
	}
}
