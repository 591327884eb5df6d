/*
 * Places the finish flag, plays its idle, start and loop animations, and feeds its height into its
 * renderers' materials each frame. PlayAnimation cross-fades into "start", waits 1.3 seconds, then
 * cross-fades into "loop". Awake publishes the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace InGame {
	public class FinishFlagObject : Utility.MonoObject {
		public static FinishFlagObject instance = null;
		
		/// <summary>
		/// レンダラー
		/// </summary>
		[SerializeField] private List<Renderer> renderer_list_ = new List<Renderer>();

		public FinishFlagObject() {
		}
		
		public void SetPosition(Vector3 pos) {
			position = pos;
			animation.Play("idle");
		}
		
		public void SetRotation(Quaternion rot) {
			rotation = rot;
		}
		
		/// <summary>
		/// アニメーション再生
		/// </summary>
		public void PlayAnimation() {
			StartCoroutine(DoPlayAnimation());
		}

		/// <summary>
		/// アニメーションコルーチン
		/// </summary>
		IEnumerator DoPlayAnimation() {
			if(null != animation) {
				animation.CrossFade("start", 0.2f);

				yield return new WaitForSeconds(1.3f);

				animation.CrossFade("loop", 0.2f);
			}
		}

		public void Update() {
			foreach(var renderer in renderer_list_) {
				if(null != renderer.material) {
					// Each material's _ShadowHeight is set 0.1 above the flag's world Y. For
					// example, a flag at y 2 passes 2.1.
					renderer.material.SetFloat("_ShadowHeight", transform.position.y + 0.1f);
				}
			}
		}

        #region MonoBehaviour

        void Awake() {
            instance = this;
        }

        #endregion
	}
}
