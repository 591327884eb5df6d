/*
 * Draws a potion slot's cooldown as a sprite fill amount and a countdown label.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_PotionItemCoolItemUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private UISprite			cool_time_sprite_ = null;
		[UnityEngine.SerializeField]
		private UILabel				cool_time_label_ = null;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void SetCoolTimeRate(float rate)
		{
			cool_time_sprite_.fillAmount = rate;
		}

		public void SetCoolTime(float time)
		{
			// Under one second it shows one decimal, so 0.73 gives "0.7". From one second up, "#"
			// rounds to a whole number, so 2.6 gives "3".
			if (1.0f > time)
			{
				cool_time_label_.text = string.Format("{0:0.0}", time);
			}
			else
			{
				cool_time_label_.text = string.Format("{0:#}", time);
			}
		}
	}
}
