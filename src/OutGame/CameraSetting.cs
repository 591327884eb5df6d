/*
 * Holds a serialized camera pose and field of view, and applies them to a camera object: the
 * position is set directly, and the rotation is made to face the stored look position plus an
 * offset the caller passes in.
 */
using UnityEngine;

namespace OutGame
{
	public class CameraSetting : MonoBehaviour
	{
		public CameraSettingType	settingType { get { return setting_type_; } }
		
		public Vector3				position { get { return position_; } }

		public Vector3				lookPosition { get { return look_position_; } }

		public float				fov { get { return fov_; } }
		
		[SerializeField]
		private float fov_;

		[SerializeField]
		private CameraSettingType	setting_type_ = CameraSettingType.Unknown;

		[SerializeField]
		private Vector3				position_ = Vector3.zero;

		[SerializeField]
		private Vector3				rotation_ = Vector3.zero;

		[SerializeField]
		private Vector3				look_position_ = Vector3.zero;
		

		public void	Setup(CameraObject cam_obj, Vector3 add_look_position)
		{	
			cam_obj.SetPosition(position_);
			// The view direction runs from position_ to look_position_ + add_look_position. For
			// example, position (0,1,-5) and look point (0,1,0) give direction (0,0,1), so the
			// camera faces +Z.
			cam_obj.SetRotation(Quaternion.LookRotation(Vector3.Normalize(look_position_ +  add_look_position - position_)));
			cam_obj.camera.fieldOfView = fov_;
		}
	}
}
