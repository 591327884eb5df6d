using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 카메라 오브젝트
    /// </summary>
    public class CameraObject : Utility.MonoObject
    {
        [SerializeField]
        private Camera target_camera_ = null;  //!< 대상 카메라

        /// <summary>
        /// Cached on the first SetTargetCameraPosition call.
        /// </summary>
        private Transform target_camera_tm_ = null; //!< 대상 카메라 Transform

        /// <summary>
        /// 찍고 있는 카메라를 알려줍니다.
        /// </summary>
        public Camera targetCamera
        {
            get { return target_camera_; }
        }

        /// <summary>
        /// Target Position을 바라보도록 고정
        /// </summary>
        /// <param name="target"></param>
        public void LookAt(Vector3 target)
        {
            // LookAt, SetPosition and SetRotate move this container's transform.
            // SetTargetCameraPosition moves the child camera in local space.
            transform.LookAt(target);
        }

        /// <summary>
        /// 위치 고정
        /// </summary>
        /// <param name="position"></param>
        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>
        /// 회전 고정
        /// </summary>
        /// <param name="rot"></param>
        public void SetRotate(Quaternion rot)
        {
            transform.rotation = rot;
        }

        /// <summary>
        /// 커메라 컨테이너 위치값 변경
        /// </summary>
        /// <param name="position"></param>
        public void SetTargetCameraPosition(Vector3 position)
        {
            if (null == target_camera_tm_)
            {
                // target_camera_ comes from the inspector; if it is unset this throws
                // NullReferenceException.
                target_camera_tm_ = target_camera_.transform;
            }

            target_camera_tm_.localPosition = position;
        }
    }
}
