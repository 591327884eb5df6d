/*
 * Base for one lobby menu entry: each subclass supplies the name used for lookup, the lifecycle
 * calls, a notification flag and the click action.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public abstract class Lobby_MenuItemUI : Utility.MonoObject {
		public abstract string menuName { get; }

		public abstract void Init();
		public abstract void UnInit();
		public abstract void Refresh();
		public abstract void MoveFrame();

		public abstract bool IsNotify();
		public abstract void OnMenuClick();
	}
}
