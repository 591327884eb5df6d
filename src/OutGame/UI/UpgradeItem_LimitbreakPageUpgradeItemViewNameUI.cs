/*
 * Writes the given name unchanged into its single label.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageUpgradeItemViewNameUI : MonoObject
	{
		[SerializeField]
		UILabel name_label_;

		public void SetName(string name)
		{
			name_label_.text = name;
		}
	}
}
