/*
 * Adds offsetDistnace to the third-person camera's zoom after a delay and later undoes it by
 * zooming back to 0 at the same speed. With a non-zero duration the zoom is undone and the action
 * finishes that many seconds after the zoom; with duration 0 it lasts until the state exits, where
 * restoreOnExit decides whether to undo it.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("카메라 거리를 추가한다.")]
	public class CameraZoomInOut : FsmStateAction
	{
		[Tooltip("추가할 거리")]
		public FsmFloat offsetDistnace;

        [Tooltip("속도")]
        public FsmFloat speed;

        [Tooltip("시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;
		
		[Tooltip("스테이트가 빠져나갈때 원래 값으로 되돌림")]
		public bool restoreOnExit = true;

		/// <summary>
		/// Controller that received the zoom; set to null after reverting so the revert runs at
		/// most once.
		/// </summary>
		InGame.ThirdPersonCameraController controller_;
		bool check_duration_ = false;
		float timer_;

		public override void Reset ()
		{
			offsetDistnace = null;
			delay = null;
			duration = null;
		}

		public override void OnEnter ()
		{
			if (0.001f >= delay.Value)
			{
				DoAddCameraDistnace();
				check_duration_ = true;
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value && false == check_duration_)
			{
				DoAddCameraDistnace();
                check_duration_ = true;
				// The timer restarts to measure duration: with delay 0.5 and duration 2, the zoom
				// starts near 0.5 s and is undone near 2.5 s.
				timer_ = 0.0f;
			}

			if (check_duration_ && 0.0f != duration.Value
				&& timer_ >= duration.Value)
			{
                if (controller_ != null)
                    controller_.CameraZoom(0.0f, speed.Value);
                controller_ = null;
                Finish();
			}
		}

		public override void OnExit ()
		{
            if (controller_ != null && restoreOnExit)
            {
                controller_.CameraZoom(0.0f, speed.Value);
                controller_ = null;
            }
			check_duration_ = false;
			timer_ = 0.0f;
		}

		public void DoAddCameraDistnace ()
		{
            controller_ = InGame.CameraControllerManager.instance.GetThirdPersonCameraController();
            if (controller_ == null)
            {
                LogError("null == controller");
                return;
            }

            controller_.CameraZoom(offsetDistnace.Value, speed.Value);
        }
	}
}
