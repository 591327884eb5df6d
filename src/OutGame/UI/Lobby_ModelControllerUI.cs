/*
 * Turns the shared actor model about the Y axis by the horizontal drag delta, with its sign
 * flipped.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Lobby_ModelControllerUI : Utility.MonoObject {
		void OnDrag(Vector2 delta) {
			ActorObject.instance.RoatationAxisY(-delta.x);
		}
	}
}
