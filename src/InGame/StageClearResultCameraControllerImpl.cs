using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 스테이지 클리어 결과 시점 카메라 컨트롤러의 구현부
    /// </summary>
    public class StageClearResultCameraControllerImpl : CameraControllerImpl, StageClearResultCameraController
    {
        [SerializeField]
        private Vector3 position_offset_ = Vector3.zero;  //!< 위치 오프셋

        [SerializeField]
        private Vector3 rotation_offset_ = Vector3.zero;  //!< 회전 오프셋

        [SerializeField]
        private float speed_ = 1; //!< 이동 속도

        private Vector3 target_position_ = Vector3.zero;    //!< 타겟의 위치정보
        private Quaternion target_rotation_ = Quaternion.identity;  //!< 타겟의 회전정보

        /// <summary>
        /// 카메라 연산 타입을 알려줍니다.
        /// </summary>
        public override CameraControllerType controllerType
        {
            get { return CameraControllerType.StageClearResult; }
        }

        /// <summary>
        /// 타겟 위치 정보
        /// </summary>
        public Vector3 targetPosition
        {
            get { return target_position_; }
            set { target_position_ = value; }
        }

        /// <summary>
        /// 타겟 회전 정보
        /// </summary>
        public Quaternion targetRotation
        {
            get { return target_rotation_; }
            set { target_rotation_ = value; }
        }

        /// <summary>
        /// 타겟 위치 + 오프셋
        /// </summary>
        public Vector3 finalTargetPosition
        {
            // Adds the offset along world axes, unlike MoveFrame, which rotates the offset by
            // fianlTargetRotation.
            get { return target_position_ + position_offset_; }
        }

        /// <summary>
        /// 최종 회전 정보
        /// </summary>
        public Quaternion fianlTargetRotation
        {
            // The Euler offset is multiplied on the right, so it applies in the target's local
            // frame.
            get { return targetRotation * Quaternion.Euler(rotation_offset_); }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
        }

        /// <summary>
        /// 해제
        /// </summary>
        public override void UnInit()
        {
        }

        /// <summary>
        /// 연산 활성화
        /// </summary>
        public override void Actived()
        {
        }

        /// <summary>
        /// 연산 비활성
        /// </summary>
        public override void Deactived()
        {
        }

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public override void MoveFrame()
        {
            // 연산이 복잡하므로 변수에 담아서 사용
            var curr_pos = cameraObject.position;
            // Example: target at the origin with offset (0,2,-5) gives (0,2,-5) with no rotation,
            // and (0,2,5) after a 180° yaw.
            var target_pos = targetPosition + fianlTargetRotation * position_offset_;
            var curr_rot = cameraObject.rotation;
            var target_rot = fianlTargetRotation;

            // Each frame closes the fraction speed_ * deltaTime of the remaining gap, e.g. about
            // 1.7% at speed 1 and 60 fps. Lerp and Slerp clamp at 1, so a large speed snaps to the
            // target, and the ease depends on frame rate.
            cameraObject.position = Vector3.Lerp(curr_pos, target_pos, speed_ * Time.deltaTime);
            cameraObject.rotation = Quaternion.Slerp(curr_rot, target_rot, speed_ * Time.deltaTime);
        }
    }
}
