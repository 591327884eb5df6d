/*
 * Shows a targeting guide. ShowGuideUI sets a visibility flag and plays or stops a particle
 * effect. Each MoveFrame then fades the panel toward that flag and, while the particles play,
 * moves them under a single touch. Init should run first so the panel starts fully transparent and
 * the particles start stopped.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_ActorTargetingUI : Utility.MonoObject
	{
		[SerializeField]
		private UIPanel panel_;

		[SerializeField]
		private ParticleSystem particle_system_;
		private bool show_;

		[SerializeField]
		private float speed_ = 1.0f;

		public void Init()
		{
			panel_.alpha = 0f;
			particle_system_.Stop();
		}

		public void UnInit()
		{

		}

		public void MoveFrame()
		{
			panel_.alpha = Utility.EaseInOut.linear(panel_.alpha, show_ ? 1.0f : 0, speed_ * Time.deltaTime);

			// Only a single-finger touch moves the effect; with no touches or several touches it
			// stays where it was.
			if(particle_system_.isPlaying && Input.touchCount == 1)
			{
				particle_system_.transform.localPosition = InGameUI.instance.MousePositionToUILocalPosition(Input.touches[0].position, UIAnchor.Side.Center);
			}
		}

		public void Refresh()
		{

		}

		public void ShowGuideUI(bool show)
		{
			show_ = show;

			if(show)
			{
				particle_system_.Play();
			}
			else
			{
                particle_system_.Stop();
			}
		}
	}
}
