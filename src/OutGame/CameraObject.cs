using UnityEngine;
using Utility;

namespace OutGame
{
	/// <summary>
	/// 카메라 오브젝트.
	/// </summary>
    public class CameraObject : MonoObject
    {
        private Camera camera_;

        public Camera camera
        {
            get
            {
                // Unity's null check also catches a destroyed component, so the lookup runs again.
                // It yields null if the object has no Camera.
                if (null == camera_)
                    camera_ = GetComponent<Camera>();
                return camera_;
            }
        }

		/// <summary>
		/// 프레임 이동.
		/// </summary>
        public void Update()
        {
        }

		/// <summary>
		/// 특정 타겟을 바라보게 만듦.
		/// </summary>
		/// <param name="target">Target.</param>
        public void LookAt( Vector3 target )
        {
            // Turns forward toward the target in world space, using world up.
            transform.LookAt( target );
        }

		/// <summary>
		/// 포저션 설정.
		/// </summary>
		/// <param name="position">Position.</param>
        public void SetPosition( Vector3 position )
        {
            transform.position = position;
        }

		/// <summary>
		/// 회전 설정.
		/// </summary>
		/// <param name="rot">Rotation.</param>
        public void SetRotation( Quaternion rot )
        {
            transform.rotation = rot;
        }
    }
}
