using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 카메라 컨트롤러 구현 클래스.
    /// </summary>
    public abstract class CameraControllerImpl : Utility.MonoObject, CameraController
    {
        /// <summary>
        /// Set by CameraControllerManager.Init just before the subclass Init runs; null before
        /// that.
        /// </summary>
        private CameraObject camera_object_ = null;    //!< 카메라 오브젝트

        /// <summary>
        /// 카메라 연산 타입을 알려줍니다.
        /// </summary>
        public abstract CameraControllerType controllerType { get; }

        /// <summary>
        /// 초기화
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 해제
        /// </summary>
        public abstract void UnInit();

        /// <summary>
        /// 연산 활성화
        /// </summary>
        public abstract void Actived();

        /// <summary>
        /// 연산 비활성
        /// </summary>
        public abstract void Deactived();

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public abstract void MoveFrame();

        /// <summary>
        /// 카메라 오브젝트
        /// </summary>
        public CameraObject cameraObject 
        {
            get { return camera_object_; }
            set { camera_object_ = value; }
        }
    }
}
