/*
 * Shows a property's name, its level and its description, each in its own label.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Utility;

	public class UpgradeItem_PropertyPageChangeResultPropertyUI : MonoObject
	{
		[SerializeField]
		public UILabel name_label_;

		[SerializeField]
		public UILabel level_label_;

		[SerializeField]
		public UILabel description_label_;

		public void SetName(string name)
		{
			name_label_.text = name;
		}

		public void SetLevel(int level)
		{
			// For example, 3 is shown as Lv.3.
			level_label_.text = string.Format("Lv.{0}", level);
		}

		public void SetDescription(string description)
		{
			description_label_.text = description;
		}
	}
}
