using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 스테이지 클리어 결과 시점 카메라 포지셔닝 클래스
    /// </summary>
    public class StageClearResultCameraPositioning : Utility.MonoObject
    {
        [SerializeField]
        private StageClearResultCameraControllerImpl owner_ = null;    //!< 소유자 클래스

        /// <summary>
        /// Public and also marked SerializeField, so other scripts can change it directly.
        /// </summary>
        [SerializeField]
        public float distance_;   //!< 타겟과의 거리

        [SerializeField]
        public float time_;   //!< 시점에 도달하는 시간

        private Vector3 target_position_ = Vector3.zero;   //!< 렌즈가 바라보는 대상의 위치 정보
        /// <summary>
        /// Defaults to forward; cameraPosition places the camera opposite this direction.
        /// </summary>
        private Vector3 direction_ = Vector3.forward;   //!< 렌즈의 방향


        /// <summary>
        /// 렌즈가 바라보는 대상의 위치 정보
        /// </summary>
        public Vector3 targetPosition
        {
            get { return target_position_; }
            set { target_position_ = value; }
        }

        /// <summary>
        /// 현재 방향 벡터 정보
        /// </summary>
        public Vector3 direction
        {
            get { return direction_; }
            set { direction_ = value; }
        }

        /// <summary>
        /// 최종적으로 보정된 카메라 위치를 알려줍니다.
        /// </summary>
        public Vector3 cameraPosition
        {
            // Example: target (0,1,0), direction (0,0,1), distance 5 gives (0,1,-5). A non-unit
            // direction scales the distance.
            get { return target_position_ + (-direction_ * distance_); }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
        }

        /// <summary>
        /// 연산 활성화
        /// </summary>
        public void Actived()
        {
        }

        /// <summary>
        /// 연산 비활성
        /// </summary>
        public void Deactived()
        {
        }

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {
        }
    }
}
