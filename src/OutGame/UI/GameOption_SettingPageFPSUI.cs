/*
 * Frame rate choice list. The first two items are shown and bound to frame rate values by their
 * index, the rest are hidden, and then the grid is laid out.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// FPS UI.
	/// </summary>
	public class GameOption_SettingPageFPSUI : MonoObject {

		//! UI.
		[SerializeField] private UIGrid grid_;
		[SerializeField] private List<GameOption_SettingPageFPSItemUI> item_ui_list_;

		//! 초기화.
		[SerializeField] private bool auto_setting_;
		
		//! 초기화.
		public void Init() {
			for (int i = 0; i < item_ui_list_.Count; ++i) {
				item_ui_list_[i].SetActive(false);

				if (i < 2) {
					item_ui_list_[i].SetActive(true);
					// The item index is cast directly to the frame rate enum, so items 0 and 1 map
					// to the enum values 0 and 1.
					item_ui_list_[i].Init((Common.FrameRateType)i);
				}
			}

			grid_.Reposition();
		}

		//! 제거.
		public void UnInit() {
			foreach (var item_ui in item_ui_list_) {
				item_ui.UnInit();
			}
		}
		
		/// <summary>
		/// 새로고침 클릭.
		/// </summary>
		public void OnRefreshClick() {
			foreach (var item_ui in item_ui_list_) {
				item_ui.RefreshToggle();
			}
		}
	}

} // namespace OutGame.UI
