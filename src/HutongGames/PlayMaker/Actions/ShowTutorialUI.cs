/*
 * PlayMaker action that opens the tutorial popup, passing tutorialPageName under the key "PAGE".
 * It never calls Finish, so it stays active until the state is left. When the popup raises
 * onClose, the action sends closeEvent to its own FSM.
 */
#region

using UnityEngine;
using InGame.UI;

#endregion

namespace HutongGames.PlayMaker.Actions {
	/// <summary>
	///     튜토리얼 팝업을 연다.
	/// </summary>
	[ActionCategory("EldeTec.UI")]
	[Tooltip("튜토리얼 UI를 연다")]
	public class ShowTutorialUI : FsmStateAction {
		/// <summary>
		///     팝업이 닫힐경우 이벤트가 발생
		/// </summary>
		[Tooltip("팝업이 닫힐경우 이벤트가 발생")]
		public FsmEvent closeEvent;

		/// <summary>
		///     보여줄 페이지 오브젝트 명
		/// </summary>
		[RequiredField]
		[Tooltip("보여줄 UI오브젝트 이름")]
		public FsmString tutorialPageName = string.Empty;


		TutorialPopupUI popup_ui_;

		#region FsmStateAction members

		public override void OnEnter() {

			popup_ui_ = Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI<TutorialPopupUI>(PopupUIType.Tutorial, new Utility.Params(
				new Utility.ParamsData("PAGE", tutorialPageName.Value)));

			// Subscribes after opening; OnExit removes this handler again.
			popup_ui_.onClose += OnClosePopup;
		}

		public override void OnUpdate() {
		}

		/// <summary>
		/// Unsubscribing keeps a popup that closes after this state has ended from firing
		/// closeEvent into a different state.
		/// </summary>
		public override void OnExit() {
			if (null != popup_ui_) {
				popup_ui_.onClose -= OnClosePopup;
				popup_ui_ = null;
			}
		}

		void OnClosePopup() {
			// If no closeEvent is set, closing the popup sends nothing.
			if (null != closeEvent) {
				Fsm.Event(FsmEventTarget.Self, closeEvent);
			}
		}

		#endregion
	}
}
