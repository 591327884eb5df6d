/*
 * Displays the account's guest ID in its label.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class GameOption_AccountPageGuestIDUI : Utility.MonoObject
	{
		[SerializeField]
		private UILabel guest_id_label_ = null;

		public void SetGuestID(string guest_id, int user_id)
		{
			guest_id_label_.text = guest_id;
		}
	}
}
