/*
 * Writes an FSM float into the alpha of the UIPanel on the chosen GameObject. It does this once,
 * or on every update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("Panel UI의 Alpha값을 지정한다.")]
	public class NGUISetPanelAlpha : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UIPanel))]
		[Tooltip("UIPanel 포함하는 오브젝트")]
		public FsmOwnerDefault panelObject;
		
		[Tooltip("색상")]
		[RequiredField]
		[HasFloatSlider(0f, 1f)]
		public FsmFloat alpha;
		
		public bool everyFrame;
		
		public override void Reset() {
			panelObject = null;
			alpha = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoSetPanelColor();
			
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate () 
		{
			DoSetPanelColor();
		}

		private void DoSetPanelColor()
		{
			// If the resolved object or its UIPanel is missing, nothing changes and no error is
			// logged.
			GameObject go = Fsm.GetOwnerDefaultTarget(panelObject);
            if (null != go) {
                UIPanel panel = go.GetComponent<UIPanel>();
                if (null != panel) {
					panel.alpha = alpha.Value;
			    }
			}
		}
	}
}
