/*
 * Plays a flash on a skill button. Play starts a coroutine that shows the sprite at full alpha,
 * then over time_ seconds fades it to zero and shrinks it to 0.9 scale before hiding it. Stop ends
 * every coroutine on the object and leaves the sprite as it was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace InGame.UI
{
	public class Game_SkillItemHighlightUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private UISprite			sprite_ = null;
		[UnityEngine.SerializeField]
		private float				time_ = 0.5f;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Play()
		{
			StartCoroutine(DoPlay());
		}

		public void Stop()
		{
			StopAllCoroutines();
		}

		private IEnumerator DoPlay()
		{
			ExtendMethod.SetActive(sprite_, true);
			sprite_.alpha = 1.0f;

			var timer = 0.0f;
			var time_rate = 0.0f;

			do
			{
				timer += Time.deltaTime;
				time_rate = timer / time_;

				// Values are applied after the yield, so the final pass uses the capped ratio 1
				// and the sprite ends fully transparent at 0.9 scale just before it is hidden.
				yield return null;

				sprite_.alpha = Utility.EaseInOut.easeInCubic(1.0f, 0.0f, Mathf.Min(1.0f, time_rate));

				var scale = Vector3.one;
				scale.x = Utility.EaseInOut.easeInCubic(1.0f, 0.9f, Mathf.Min(1.0f, time_rate));
				scale.y = Utility.EaseInOut.easeInCubic(1.0f, 0.9f, Mathf.Min(1.0f, time_rate));
				sprite_.transform.localScale = scale;

			} while (1.0f > time_rate);

			ExtendMethod.SetActive(sprite_, false);
		}
	}
}
