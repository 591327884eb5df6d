/*
 * PlayMaker action that writes a float into the UIScrollBar on the chosen object. It runs on state
 * entry and, when everyFrame is set, on each update.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI ScrollBar에 Value를 지정한다.")]
	public class NGUISetScrollBarValue : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UIScrollBar))]
		[Tooltip("UIProgressBar 포함하는 오브젝트")]
		public FsmOwnerDefault scrollbar_object;
		[RequiredField]
		[Tooltip("값")]
		public FsmFloat value;

		public bool everyFrame;

		public override void Reset() {
			scrollbar_object	= null;
			value				= null;
			everyFrame			= false;
		}

		public override void OnEnter() {
			DoSetValue();
			// Finishing here stops OnUpdate from running.
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate() {
			DoSetValue();
		}

		/// <summary>
		/// Does nothing if the object or its UIScrollBar is absent.
		/// </summary>
		private void DoSetValue() {
			GameObject go = Fsm.GetOwnerDefaultTarget(scrollbar_object);
			if (null != go) {
				UIScrollBar scrollBar	= go.GetComponent<UIScrollBar>();

				if (null != scrollBar) {
					scrollBar.value		= value.Value;
				}
			}
		}
	}
}
