/*
 * Shows an inventory name and an item count, with the count using thousands separators.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_PropertyPageMaterialItemViewInfoUI : MonoObject
	{
		[SerializeField]
		UILabel name_label_;

		[SerializeField]
		UILabel count_label_;

		public void SetInventoryName(string name)
		{
			name_label_.text = name;
		}

		public void SetInventoryCount(int count)
		{
			// For example, 1500 becomes 1,500 and 0 stays 0.
			count_label_.text = string.Format("{0:#,##0}", count);
		}
	}
}
