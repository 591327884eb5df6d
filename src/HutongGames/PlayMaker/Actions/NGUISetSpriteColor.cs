/*
 * PlayMaker action that sets the color of the UISprite on the chosen object. It runs once on
 * entry, or on every frame while the state is active when everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI Sprite에 Color를 지정한다.")]
	public class NGUISetSpriteColor : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UISprite))]
		[Tooltip("UISprite를 포함하는 오브젝트")]
		public FsmOwnerDefault spriteObject;
		[RequiredField]
		[Tooltip("색상")]
		public FsmColor color;

		public bool everyFrame;

		public override void Reset() {
			spriteObject	= null;
			color			= null;
			everyFrame		= false;
		}

		public override void OnEnter() {
			DoSetSpriteColor();
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate() {
			DoSetSpriteColor();
		}

		/// <summary>
		/// The target is looked up again each call; a missing object or sprite is skipped.
		/// </summary>
		private void DoSetSpriteColor() {
			GameObject go = Fsm.GetOwnerDefaultTarget(spriteObject);
			if (null != go) {
				UISprite sprite	= go.GetComponent<UISprite>();

				if (null != sprite) {
					sprite.color = color.Value;
				}
			}
		}
	}
}
