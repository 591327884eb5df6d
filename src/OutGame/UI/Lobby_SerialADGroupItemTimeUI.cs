/*
 * Serial-ad countdown label; SetRemainTime formats the given span with the ToGameText extension
 * and writes it.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	public class Lobby_SerialADGroupItemTimeUI : MonoObject
	{
		[SerializeField] UILabel remain_time_label_ = null;

		/*
		 * public methods.
		 * 
		 */
		public void SetRemainTime( System.TimeSpan span )
		{
			remain_time_label_.text = span.ToGameText();
		}
	}
}
