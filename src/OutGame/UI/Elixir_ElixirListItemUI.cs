/*
 * Shows one elixir in the slot list: icon, name, level, progress toward the next level, a
 * selection marker and a level-up notification. FillUI reads the stored ElixirInfo, so Init must
 * run before Refresh. Selection is asked of the owning page on each fill, which is why the page
 * refreshes the list after changing selection. A click opens the status popup on the side given by
 * is_left_.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirListItemUI : Utility.MonoObject {
		[SerializeField]
		ElixirPageUI owner_ = null;
		[SerializeField]
		UITexture icon_texture_ = null;
		[SerializeField]
		UILabel name_label_ = null;
		[SerializeField] UILabel level_label_ = null;
		[SerializeField] UIProgressBar progress_bar_ = null;
		[SerializeField] GameObject select_obj_ = null;
		[SerializeField]
		GameObject notification_obj_ = null;

		[SerializeField]
		bool is_left_ = false;

		ElixirInfo info_ = null;

		public void Init(ElixirInfo info) {
			info_ = info;

			FillUI();
		}

		public void UnInit() {
			info_ = null;
		}

		public void Refresh() {
			FillUI();
		}

		public void MoveFrame() {

		}

		void FillUI() {
			icon_texture_.mainTexture = info_.elixirTableData.iconTexture;
			name_label_.text = info_.elixirTableData.name;

			level_label_.text = string.Format("Lv.{0:#,##0}", info_.level);
			progress_bar_.value = info_.relativeLevelRate;
			// The bar snaps to levelUpCount + 1 steps, e.g. a levelUpCount of 4 gives 5 steps: 0,
			// 0.25, 0.5, 0.75 and 1.
			progress_bar_.numberOfSteps = info_.levelUpCount + 1;

			select_obj_.SetActive(owner_.IsSelected(info_.uniqueID));

			// 通知
			notification_obj_.SetActive(AccountInfo<ElixirInfoManager>.instance.IsElixirLevelUpable(info_.uniqueID));
		}

		public void OnShowStatusClick() {
			owner_.ShowElixirStatus(is_left_, info_);
		}
	}
}
