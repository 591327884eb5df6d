/*
 * Mail gain-all bar. SetCount writes the count with group separators (1234 shows as 1,234), and a
 * click calls the page listener's OnGainAll.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
	public class Mail_GainAllUI : MonoObject
	{
		[SerializeField] MailPageUI owner_ = null;
		[SerializeField] UILabel count_label_ = null;

		public void SetCount( int count )
		{
			count_label_.text = string.Format( "{0:#,##0}", count );
		}

		public void OnGainAllClick()
		{
			owner_.listener.OnGainAll();
		}
	}
}
