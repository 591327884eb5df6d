/*
 * Copies the color of the UISprite on the chosen GameObject into an FSM color variable. It does
 * this once, or on every update while everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

	[ActionCategory("EldeTec.UI")]
	[Tooltip("NGUI Sprite에 Color를 얻어온다.")]
	public class NGUIGetSpriteColor : FsmStateAction {
		[RequiredField]
		[CheckForComponent(typeof(UISprite))]
		[Tooltip("UISprite를 포함하는 오브젝트")]
		public FsmOwnerDefault spriteObject;

		[ActionSection("Result")]
		[Tooltip("색상")]
		[RequiredField]
		public FsmColor storeColor;
		
		public bool everyFrame;
		
		public override void Reset() {
			spriteObject = null;
			storeColor = null;
			everyFrame = false;
		}

		public override void OnEnter()
		{
			DoGetSpriteColor();
			
			if (!everyFrame) {
				Finish();
			}
		}

		public override void OnUpdate () 
		{
			DoGetSpriteColor();
		}

		private void DoGetSpriteColor()
		{
			// The target is either the FSM owner or the object set in the inspector. If that
			// object or its UISprite is missing, storeColor keeps its previous value and no error
			// is logged.
			GameObject go = Fsm.GetOwnerDefaultTarget(spriteObject);
            if (null != go) {
                UISprite sprite = go.GetComponent<UISprite>();
                if (null != sprite) {
					storeColor.Value = sprite.color;
			    }
			}
		}
	}
}
