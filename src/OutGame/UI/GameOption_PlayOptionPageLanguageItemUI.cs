/*
 * One selectable language entry. Init stores the entry's language, labels it through the string
 * table, and switches its toggle on when that language equals the saved one. Selecting the entry
 * first asks for confirmation. Only when OK is pressed is the language saved and the out-game
 * state machine sent to its leave state, with the CI scene as the target.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 언어 아이템 UI.
	/// </summary>
	public class GameOption_PlayOptionPageLanguageItemUI : Common.UI.UIToggleObjects {
		//! UI.
		[SerializeField] private List<UILabel> language_label_list_;

		//! 언어 타입.
		private LanguageType language_type_;
		
		//! 초기화.
		public void Init(LanguageType language_type) {
			language_type_ = language_type;

			foreach (var label in language_label_list_) {
				label.text = StringTable.Get(string.Format("KEY_LANGUAGE_{0}", language_type_));
			}

			RefreshToggle();
		}

		//! 제거.
		public void UnInit() {
			language_type_ = LanguageType.en_US;
		}

		//! 토글 새로고침.
		public void RefreshToggle() {
			Set(Utility.MonoSingleton<Common.GameOption>.instance.language == language_type_);
		}

		/// <summary>
		/// 언어 선택 클릭.
		/// </summary>
		public void OnSelectLanguageClick() {
			// The handler is registered before Show, so the change is applied when OK is pressed
			// rather than when the entry is clicked.
			Common.UI.MessageBoxUI.instance.onOKOnce += () => {
				Utility.MonoSingleton<Common.GameOption>.instance.language = language_type_;
				Utility.State<FSM.LeaveState>.Instance.sceneType = FSM.SceneType.CI;
				FSM.OutGameFSM.instance.SetNextState(FSM.OutGameFSMType.Leave, true);
			};
			Common.UI.MessageBoxUI.instance.Show(Common.StringTable.Get("KEY_GAMEOPTION_30"), Common.UI.MessageBoxType.Ok_Cancel, "default");
		}
	}

} // namespace OutGame.UI
