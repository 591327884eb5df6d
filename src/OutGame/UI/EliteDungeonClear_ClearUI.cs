/*
 * Toggles a clear mark, keeping exactly one of its on and off objects active.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class EliteDungeonClear_ClearUI : Utility.MonoObject
	{
		[SerializeField]
		private GameObject on_obj_ = null;

		[SerializeField]
		private GameObject off_obj_ = null;

		public void SetClear( bool clear )
		{
			on_obj_.SetActive (clear);
			off_obj_.SetActive (!clear);
		}
	}
}
