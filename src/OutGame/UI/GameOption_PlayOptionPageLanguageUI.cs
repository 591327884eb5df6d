/*
 * Builds the language list with one item per language reported by the language manager, hides the
 * remaining items, and then repositions the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 언어 UI.
	/// </summary>
	public class GameOption_PlayOptionPageLanguageUI : MonoObject {

		//! UI.
		[SerializeField] private UIGrid grid_;
		[SerializeField] private List<GameOption_PlayOptionPageLanguageItemUI> item_ui_list_;

		//! 초기화.
		[SerializeField] private bool auto_setting_;

		//! 초기화.
		public void Init() {
			for (int i = 0; i < item_ui_list_.Count; ++i) {
				item_ui_list_[i].SetActive(false);

				// Items past the language manager's count stay hidden. For example, with 5 items
				// and 3 languages, indices 3 and 4 remain inactive.
				if (i < MonoSingleton<Utility.LanguageManager>.instance.GetCountOfLanguage()) {
					item_ui_list_[i].SetActive(true);
					item_ui_list_[i].Init(MonoSingleton<Utility.LanguageManager>.instance.GetLanguageTypeByIndex(i));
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
		/// 아이템 UI 리스트를 새로고침합니다.
		/// </summary>
		public void RefreshItemUIList() {
			foreach (var item_ui in item_ui_list_) {
				item_ui.RefreshToggle();
			}
		}
	}

} // namespace OutGame.UI
