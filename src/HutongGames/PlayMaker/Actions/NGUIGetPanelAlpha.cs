/*
 * Copies the alpha of the UIPanel on the chosen GameObject into an FSM float variable. It does
 * this once, or on every update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("Panel UI의 Alpha값을 얻어온다.")]
	public class NGUIGetPanelAlpha : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UIPanel))]
		[Tooltip("UIPanel 포함하는 오브젝트")]
		public FsmOwnerDefault panelObject;

		[ActionSection("Result")]
		[Tooltip("색상")]
		[RequiredField]
		public FsmFloat storeAlpha;
		
		public bool everyFrame;
		
		public override void Reset() {
			panelObject = null;
			storeAlpha = null;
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
			// The target is either the FSM owner or the object set in the inspector. If that
			// object or its UIPanel is missing, storeAlpha keeps its previous value and no error
			// is logged.
			GameObject go = Fsm.GetOwnerDefaultTarget(panelObject);
            if (null != go) {
                UIPanel panel = go.GetComponent<UIPanel>();
                if (null != panel) {
					storeAlpha.Value = panel.alpha;
			    }
			}
		}
	}
}
