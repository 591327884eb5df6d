/*
 * Closes one in-game popup through the shared popup manager singleton, keyed by the in-game popup
 * type enum. OnEnter closes the popup and finishes the action right away.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("InGame의 Popup을 Close 시킨다")]
	public class CloseInGamePopupUI : FsmStateAction {
        [RequiredField]
		public InGame.UI.PopupUIType popupType;

		public override void Reset() {
			// Tutorial is only the value the editor shows after Reset.
			popupType = InGame.UI.PopupUIType.Tutorial;
		}

		public override void OnEnter()
		{
            DoCloseInGamePopupUI();
			Finish();
		}

		public override void OnUpdate () 
		{
            DoCloseInGamePopupUI();
		}

		private void DoCloseInGamePopupUI()
		{
            Common.UI.PopupUIManager<InGame.UI.PopupUIType, InGame.UI.PopupUI>.Instance.ClosePopupUI(popupType);
		}
	}
}
