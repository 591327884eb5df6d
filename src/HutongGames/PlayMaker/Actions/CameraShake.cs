/*
 * Shakes the third-person camera once after a delay, passing duration and distance to the camera
 * controller, then finishes. A delay of 0.001 seconds or less shakes at once in OnEnter; otherwise
 * OnUpdate adds frame time to timer_, which OnExit resets for the next entry.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("EldeTec.Actor"), Tooltip("카메라를 흔든다.")]
	public class CameraShake : FsmStateAction
	{
		[Tooltip("Shake할 거리")]
		public FsmFloat distance;

		[Tooltip("시작할 시간.")]
		public FsmFloat delay;

		[Tooltip("지속되는 시간.(0 : 지속)")]
		public FsmFloat duration;

		float timer_;

		public override void Reset ()
		{
			distance = null;
			delay = null;
			duration = null;
		}

		public override void OnEnter ()
		{
			if (0.001f >= delay.Value)
			{
				DoCameraShake();
				Finish();
			}
		}

		public override void OnUpdate ()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value)
			{
				DoCameraShake();
				Finish();
			}
		}

		public override void OnExit ()
		{
			timer_ = 0.0f;
		}

		public void DoCameraShake ()
		{
			InGame.ThirdPersonCameraController controller = InGame.CameraControllerManager.instance.GetThirdPersonCameraController();
			if (controller == null)
			{
				LogError("null == controller");
				return;
			}
			
			controller.CameraShake(duration.Value, distance.Value);
		}
	}
}
