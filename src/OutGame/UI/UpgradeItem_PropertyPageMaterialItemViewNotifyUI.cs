/*
 * Writes the message passed by its caller into a single description label.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_PropertyPageMaterialItemViewNotifyUI : MonoObject
	{
		[SerializeField]
		UILabel description_label_;

		public void SetMessage(string message)
		{
			description_label_.text = message;
		}
	}
}
