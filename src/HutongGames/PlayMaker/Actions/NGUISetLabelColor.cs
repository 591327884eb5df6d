/*
 * Writes an FSM color value into the color of the UILabel on the chosen GameObject. It does this
 * once, or on every update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI Label에 Color를 지정한다.")]
	public class NGUISetLabelColor : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UILabel))]
		[Tooltip("UILabel 포함하는 오브젝트")]
		public FsmOwnerDefault labelObject;

		[Tooltip("색상")]
		[RequiredField]
		public FsmColor color;
		
		public bool everyFrame;
		
		public override void Reset() {
			labelObject = null;
			color = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoSetLabelColor();
			
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate () 
		{
			DoSetLabelColor();
		}

		private void DoSetLabelColor()
		{
			// The target is either the FSM owner or the object set in the inspector. If that
			// object or its UILabel is missing, nothing changes and no error is logged.
			GameObject go = Fsm.GetOwnerDefaultTarget(labelObject);
            if (null != go) {
                UILabel label = go.GetComponent<UILabel>();
                if (null != label) {
					label.color = color.Value;
			    }
			}
		}
	}
}
