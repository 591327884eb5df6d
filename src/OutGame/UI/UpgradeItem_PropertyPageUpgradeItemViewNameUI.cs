/*
 * A label that displays the equipment name.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	public class UpgradeItem_PropertyPageUpgradeItemViewNameUI : MonoObject
	{
		[SerializeField]
		private UILabel name_label_;

		public void SetName( string name )
		{
			name_label_.text = name ;
		}
	}
}
