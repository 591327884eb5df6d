/*
 * Writes a level and a name into one label, so level 5 with name "Hero" shows "Lv.5 Hero".
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_LevelUI : Utility.MonoObject 
	{
		[UnityEngine.SerializeField]
		private UILabel			level_label_ = null;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void SetLevel(int level, string name)
		{
			level_label_.text = string.Format("Lv.{0} {1}", level, name);
		}
	}
}
