/*
 * Forwards each press or release on its object to the owning page as a touch event of the
 * configured type.
 */
using UnityEngine;
using Utility;

namespace InGame.UI
{
    public class Game_TouchEventGeneratorUI : MonoObject
    {
		[SerializeField]
		private GamePageUI owner_;
        [SerializeField]
        private TouchEventType event_type_;

		public void OnPress(bool pressed)
		{
			owner_.TouchEvent(event_type_, pressed);
		}
    }
}
