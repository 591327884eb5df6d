/*
 * Writes a level into its label as Lv.N, for example 40 becomes Lv.40.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageChangeResultMaxLevelUI : MonoObject
	{
		[SerializeField]
		UILabel max_level_label_;

		public void SetMaxLevel(int level)
		{
			max_level_label_.text = string.Format("Lv.{0}", level);
		}
	}
}
