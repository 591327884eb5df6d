/*
 * Copies the color of the UILabel on the chosen GameObject into an FSM color variable. It does
 * this once, or on every update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI Label에 Color를 얻어온다.")]
	public class NGUIGetLabelColor : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UILabel))]
		[Tooltip("UILabel 포함하는 오브젝트")]
		public FsmOwnerDefault labelObject;

		[ActionSection("Result")]
		[Tooltip("색상")]
		[RequiredField]
		public FsmColor storeColor;
		
		public bool everyFrame;
		
		public override void Reset() {
			labelObject = null;
			storeColor = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoGetLabelColor();
			
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate () 
		{
			DoGetLabelColor();
		}

		private void DoGetLabelColor()
		{
			// GetOwnerDefaultTarget resolves either the FSM owner or the object set in the
			// inspector. If that object or its UILabel is missing, storeColor keeps its previous
			// value and no error is logged.
			GameObject go = Fsm.GetOwnerDefaultTarget(labelObject);
            if (null != go) {
                UILabel label = go.GetComponent<UILabel>();
                if (null != label) {
					storeColor.Value = label.color;
			    }
			}
		}
	}
}
