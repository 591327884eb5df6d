/*
 * Holds the gem status view's name label; SetName replaces its text with the given name.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewNameUI : Utility.MonoObject
	{
		[SerializeField] private UILabel					name_label_                 = null;
		//===============================================================
		public void SetName(string name)
		{
			name_label_.text = name;
		}
	}
}
