/*
 * Sets Time.timeScale to zero, either on entry or after delay seconds, and by default restores the
 * earlier scale when the state exits.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.UI")]
	[Tooltip("게임을 일시 정지 시킨다.")]
	public class GamePause : FsmStateAction
	{
		[Tooltip("체크를 시작할 시간.")]
		public FsmFloat delay;

		public bool restoreOnExit = true;

		private float timer_;
		private float backup_scale_;
		private bool paused_;

        public GamePause()
        {
            
        }

		public override void OnEnter()
		{
			// A delay of 0.001 or less pauses at once; a longer delay is counted by OnUpdate in
			// scaled seconds.
			if(0.001f >= delay.Value)
			{
				DoPause();
				Finish();
			}
		}

		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if(timer_ >= delay.Value)
			{
				DoPause();
				Finish();
			}
		}

		public override void OnExit()
		{
			// Restoring only when paused_ is set keeps an exit before the pause from overwriting
			// timeScale with a stale backup.
			if(restoreOnExit && paused_)
			{
				Time.timeScale = backup_scale_;
			}

			timer_ = 0;
			paused_ = false;
		}

		private void DoPause()
		{
			backup_scale_ = Time.timeScale;
			paused_ = true;

			Time.timeScale = 0;
		}
	}
}
