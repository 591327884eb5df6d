/*
 * PlayMaker action that copies a float into the UIProgressBar on the chosen object. It does this
 * once on entering the state, and again on every update when everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI ProgressBar에 Value를 지정한다.")]
	public class NGUISetProgressBarValue : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UIProgressBar))]
		[Tooltip("UIProgressBar 포함하는 오브젝트")]
		public FsmOwnerDefault	progressbarObject;
		[RequiredField]
		[Tooltip("색상")]
		public FsmFloat			value;

		public bool everyFrame;

		public override void Reset() {
			progressbarObject	= null;
			value				= null;
			everyFrame			= false;
		}

		public override void OnEnter() {
			DoSetLabelColor();
			// Without everyFrame the action finishes straight away; otherwise it stays active and
			// OnUpdate reapplies the current value.
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate() {
			DoSetLabelColor();
		}

		/// <summary>
		/// Looks up the target on each call and silently skips a missing object or component.
		/// </summary>
		private void DoSetLabelColor() {
			GameObject go = Fsm.GetOwnerDefaultTarget(progressbarObject);
			if (null != go) {
				UIProgressBar progressBar	= go.GetComponent<UIProgressBar>();

				if (null != progressBar) {
					progressBar.value		= value.Value;
				}
			}
		}
	}
}
