/*
 * Shows a material item's inventory name and count. The count uses group separators, so 12345
 * shows as 12,345 under a culture that groups with commas.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageMaterialItemViewInfoUI : Utility.MonoObject
	{
		[SerializeField] private UILabel									name_label_;
		[SerializeField] private UILabel									count_label_;

		//===============================================================
		public void SetInventoryName(string name)
		{
			name_label_.text = name;
		}
		public void SetInventoryCount(int count)
		{
			count_label_.text = string.Format("{0:#,##0}", count);
		}
	}
}
