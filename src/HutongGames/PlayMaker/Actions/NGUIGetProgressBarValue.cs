/*
 * Copies the current value of the UIProgressBar on the chosen GameObject into an FSM float
 * variable. It does this once, or on every update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI ProgressBar에 Value를 얻어온다.")]
	public class NGUIGetProgressBarValue : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UIProgressBar))]
		[Tooltip("UIProgressBar 포함하는 오브젝트")]
		public FsmOwnerDefault progressbarObject;

		[ActionSection("Result")]
		[Tooltip("값")]
		[RequiredField]
		public FsmFloat storeValue;
		
		public bool everyFrame;
		
		public override void Reset() {
			progressbarObject = null;
			storeValue = null;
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
			// object or its UIProgressBar is missing, storeValue keeps its previous value and no
			// error is logged.
			GameObject go = Fsm.GetOwnerDefaultTarget(progressbarObject);
            if (null != go) {
                UIProgressBar progressbar = go.GetComponent<UIProgressBar>();
                if (null != progressbar) {
					storeValue.Value = progressbar.value;
			    }
			}
		}
	}
}
