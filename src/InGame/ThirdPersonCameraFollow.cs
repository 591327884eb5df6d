/*
 * Turns a stored forward direction part of the way toward a target direction on each MoveFrame
 * call, and exposes the result as a look rotation through cameraRotate. Freeze flags hold chosen
 * Euler axes at their current angle, and nothing moves until Actived or EnableFollow(true) is
 * called.
 */
using UnityEngine;
using Utility;

namespace InGame
{
	public class ThirdPersonCameraFollow : MonoObject
	{
		[SerializeField]
		private ThirdPersonCameraControllerImpl owner_;
		[SerializeField]
		private bool freeze_x_;
		[SerializeField]
		private bool freeze_y_;
		[SerializeField]
		private bool freeze_z_;
		[SerializeField]
		private float speed_ = 1f;
		private bool enable_;
		#region SETGET
		private Vector3 curr_forward_ = new Vector3();
		public Vector3 currForward
		{
			set
			{
				curr_forward_ = value;
			}
			get
			{
				return curr_forward_;
			}
		}
		private Vector3 target_forward_ = new Vector3();
		public Vector3 targetForward
		{
			set
			{
				target_forward_ = value;
			}
			get
			{
				return target_forward_;
			}
		}

		public Quaternion cameraRotate
		{
			get
			{
				return Quaternion.LookRotation(curr_forward_);
			}
		}
		#endregion
		public void Init()
		{
		}

		public void UnInit()
		{
		}

		public void Actived()
		{
			EnableFollow(true);
		}

		public void Deactived()
		{
		}

		public void MoveFrame()
		{
			if (!enable_)
				return;
			Quaternion currrent = Quaternion.LookRotation(curr_forward_);
			Quaternion target = Quaternion.LookRotation(target_forward_);
			// A frozen axis copies the current angle into the target, so with freeze_y_ set, a yaw
			// of 30 and a target yaw of 90, the yaw stays at 30.
			float xangle = freeze_x_ ? currrent.eulerAngles.x : target.eulerAngles.x;
			float yangle = freeze_y_ ? currrent.eulerAngles.y : target.eulerAngles.y;
			float zangle = freeze_z_ ? currrent.eulerAngles.z : target.eulerAngles.z;
			target.eulerAngles = new Vector3(xangle, yangle, zangle);
			// At speed_ 1 and 60 fps each step covers about a sixtieth of the remaining turn, and
			// Slerp clamps any fraction above 1.
			currrent = Quaternion.Slerp(currrent, target, speed_ * Time.deltaTime);
			curr_forward_ = currrent * Vector3.forward;
		}

		public void EnableFollow(bool enable)
		{
			enable_ = enable;
		}
	}
}
