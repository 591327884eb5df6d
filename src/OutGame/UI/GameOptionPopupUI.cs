using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 게임 옵션 팝업 UI.
	/// </summary>
	public class GameOptionPopupUI : PopupUI {
		/// <summary>
		/// FSM.
		/// </summary>
		[SerializeField] private PlayMakerFSM fsm_;

		//! 탭 UI 리스트.
		[SerializeField] private List<GameOption_TabUI> tab_ui_list_;
		//! 페이지 UI 리스트.
		[SerializeField] private List<GameOption_PageUI> page_ui_list_;
		//! UI.
		[SerializeField] private GameObject obj_;
		[SerializeField] private GameObject disable_obj_;

		//! 초기화.
		[SerializeField] private bool auto_setting_;

		//! 현재 팝업 타입.
		private GameOptionPopupType current_type_ = GameOptionPopupType.Unknown;

		/// <summary>
		/// 팝업 UI 타입.
		/// </summary>
		public override PopupUIType Type {
			get { return PopupUIType.GameOption; }
		}

		//! 초기화.
		public override void Init() {
			{
				// These names must match the PlayMaker FSM's variables so its sequences can reach
				// these objects.
				var status = fsm_.FsmVariables.GetFsmGameObject("root_object");
				status.Value = obj_;
			}
			{
				var status = fsm_.FsmVariables.GetFsmGameObject("disable_object");
				status.Value = disable_obj_;
			}

			// The root starts hidden. Active never shows it directly and only sends
			// OPEN_START_SEQ.
			obj_.SetActive(false);
		}

		//! 제거.
		public override void UnInit() {
		}

		/// <summary>
		/// 팝업이 활성화되면 불립니다.
		/// </summary>
		/// <param name="param">전달 파라미터.</param>
		public override void Active(Utility.Params param) {

			//! 현재 타입.
			current_type_ = GameOptionPopupType.Infomation;

			//! 선택된 탭 체크.
			CheckSelectedTab();
			
			//! 오픈 시작.
			fsm_.SendEvent("OPEN_START_SEQ");
		}

		/// <summary>
		/// 팝업이 비활성화되면 불립니다.
		/// </summary>
		public override void Deactive() {
			//! 모든 페이지 UI 제거.
			foreach (var page_ui in page_ui_list_) {
				// Every page is uninitialised on close, including the one on screen, and the type
				// goes back to Unknown.
				page_ui.UnInit();
			}

			//! 현재 타입.
			current_type_ = GameOptionPopupType.Unknown;

			//! 클로즈 시작.
			fsm_.SendEvent("CLOSE_START_SEQ");
		}

		/// <summary>
		/// 팝업이 열린 상태로 다른 팝업 대비 후면으로 이동 시 불립니다.
		/// </summary>
		public override void MoveFrame() {
		}

		/// <summary>
		/// 팝업이 열린 상태로 다른 팝업 대비 전면으로 이동 시 불립니다.
		/// [갱신이 필요한 UI 또는 다른 동작이 있을 경우 아래 함수 오버라이딩]
		/// </summary>
		public override void Refresh() {
		}

		/// <summary>
		/// 팝업 타입을 선택합니다.
		/// </summary>
		/// <param name="popup_type">팝업 타입.</param>
		public void SelectPopupType(GameOptionPopupType popup_type) {
			// Selecting the tab that is already shown still re-runs that page's Init.
			current_type_ = popup_type;

			//! 선택된 탭 체크.
			CheckSelectedTab();
		}

		/// <summary>
		/// 선택된 탭을 체크하여 UI를 갱신합니다.
		/// </summary>
		private void CheckSelectedTab() {
			// A tab is highlighted only when its type matches current_type_. With Unknown, none
			// is.
			foreach (var tab_ui in tab_ui_list_) {
				if (current_type_ == tab_ui.popupType) {
					tab_ui.Init();
				}
				else {
					tab_ui.UnInit();
				}
			}

			foreach (var page_ui in page_ui_list_) {
				if (current_type_ == page_ui.popupType) {
					// The page is activated before Init so it is live while it initialises.
					page_ui.SetActive(true);
					page_ui.Init();
				} else {
					// Every unselected page is uninitialised on each selection, so UnInit must
					// tolerate repeat calls and calls with no prior Init.
					page_ui.UnInit();
					page_ui.SetActive(false);
				}
			}
		}
	#region UI Action
		/// <summary>
		/// [X] 버튼 클릭.
		/// </summary>
		public void OnHideClick() {
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.GameOption);
		}
	#endregion
	}

} // namespace OutGame.UI
