/*
 * Closes one out-game popup through the popup manager singleton for the out-game popup type and
 * popup classes. OnEnter closes the popup and finishes the action right away.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using OutGame.UI;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("OutGame의 Popup을 Close 시킨다")]
	public class CloseOutGamePopupUI : FsmStateAction {
        [RequiredField]
		public OutGame.UI.PopupUIType popupType;

		public override void Reset() {
			// AutoEquip is only the value the editor shows after Reset.
			popupType = OutGame.UI.PopupUIType.AutoEquip;
		}

		public override void OnEnter()
		{
            DoCloseOutGamePopupUI();
			Finish();
		}

		public override void OnUpdate () 
		{
            DoCloseOutGamePopupUI();
		}

        private void DoCloseOutGamePopupUI()
        {
            Common.UI.PopupUIManager<OutGame.UI.PopupUIType, OutGame.UI.PopupUI>.Instance.ClosePopupUI(popupType);
        }
	}
}
