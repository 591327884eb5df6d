using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 3인칭 카메라 컨트롤러의 구현부
    /// </summary>
    public class ThirdPersonCameraControllerImpl : CameraControllerImpl, ThirdPersonCameraController
    {
        [SerializeField]
        private ThirdPersonCameraPositioning positioning_ = null;  //!< 포지셔닝

        [SerializeField]
        private ThirdPersonCameraScrolling scrolling_ = null;  //!< 스크롤링

        [SerializeField]
        private ThirdPersonCameraFollow follow_ = null;    //!< 카메라 팔로우 클래스

        [SerializeField]
        private ThirdPersonCameraLockOn lock_on_ = null;    //!< 락 온 클래스

        /// <summary>
        /// Cleared by OnUnlivedActor when this actor stops living.
        /// </summary>
        private Actor target_ = null;        //!< 타겟의 정보

        [SerializeField]
        private float target_offset_y_ = 1;    //!< Y 오프셋

        private bool auto_follow_ = true;   //!< 자동 팔로우 기능을 활성화 하는지 여부

        /// <summary>
        /// 카메라 연산 타입을 알려줍니다.
        /// </summary>
        public override CameraControllerType controllerType
        {
            get { return CameraControllerType.ThirdPerson; }
        }

        /// <summary>
        /// 타겟의 정보
        /// </summary>
        public Actor target
        {
            get { return target_; }
        }

        /// <summary>
        /// 자동 팔로우 기능을 활성화 하는지 여부
        /// </summary>
        public bool autoFollow
        {
            get { return auto_follow_; }
            set { auto_follow_ = value; }
        }

        /// <summary>
        /// 오프셋 위치
        /// </summary>
        public Vector3 offsetPosition 
        {
            // Aim point above the actor's position, e.g. an offset of 1 gives (0,1,0).
            get { return Vector3.up * target_offset_y_; }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            // ActorManager.instance must already exist when Init runs.
            ActorManager.instance.onUnlived += OnUnlivedActor;

            positioning_.Init();
            scrolling_.Init();
            follow_.Init();
        }

        /// <summary>
        /// 해제
        /// </summary>
        public override void UnInit()
        {
            positioning_.UnInit();
            scrolling_.UnInit();
            follow_.UnInit();

            ActorManager.instance.onUnlived -= OnUnlivedActor;
        }

        /// <summary>
        /// 연산 활성화
        /// </summary>
        public override void Actived()
        {
            positioning_.Actived();
            scrolling_.Actived();
            follow_.Actived();
        }

        /// <summary>
        /// 연산 비활성
        /// </summary>
        public override void Deactived()
        {
            positioning_.Deactived();
            scrolling_.Deactived();
            follow_.Deactived();
        }

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public override void MoveFrame()
        {
            // 대상이 없을 경우
            if(target_ == null)
            {
                // With no target the camera keeps its last pose and no sub-part updates.
                return;
            }

            // 스크롤 연산
            scrolling_.MoveFrame();

            // 카메라 팔로우 레퍼런스 전달
            follow_.currForward = scrolling_.cameraForward;

            // 자동 팔로우를 하는 상태
            if(auto_follow_)
            {
                // 일반 대상의 정면이 타겟 방향이 되도록 설정합니다.
                if (!target_.isTargetedActor)
                {
                    // Runs after scrolling_ has handed its forward to follow_. With autoFollow
                    // off, follow_.MoveFrame is skipped, but its cameraRotate and currForward are
                    // still read below.
                    follow_.targetForward = target_.forward;
                }
                // 락온한 대상의 방향이 타겟 방향이 되도록 설정합니다.
                else
                {
                    follow_.targetForward = target_.targetActorForward;
                }

                // 팔로우 연산
                follow_.MoveFrame();
            }


            // 스크롤링 연산에 회전값 전달
            scrolling_.cameraRotate = follow_.cameraRotate;

            // 포지션 연산 값 전송
            positioning_.targetPosition = target_.position + offsetPosition;
            // positioning_ uses the follow direction, so scrolling and follow results both reach
            // the final position.
            positioning_.direction = follow_.currForward;
            positioning_.MoveFrame();

            // 카메라 컨테이너에 연산 값 넣기
            cameraObject.SetPosition(positioning_.cameraPosition);
            // Looks at the same point handed to positioning_ as targetPosition.
            cameraObject.LookAt(target_.position + offsetPosition);
        }

        /// <summary>
        /// 타겟을 변경합니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.ChangeTarget</wiki>
        /// </summary>
        /// <param name="target"></param>
        public void SetTargetActor(Actor target)
        {
            // Null is accepted; MoveFrame then does nothing until a target is set again.
            target_ = target;
        }

        /// <summary>
        /// 카메라 줌
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="speed"></param>
        public void CameraZoom(float distance, float speed)
        {
            // Only positioning_ is null-checked here; the other sub-parts are used unchecked
            // elsewhere.
            if (null != positioning_)
            {
                positioning_.CameraZoom(distance, speed);
            }
        }

        /// <summary>
        /// 화면 흔들림
        /// </summary>
        /// <param name="time"></param>
        /// <param name="distance"></param>
        public void CameraShake(float time, float distance)
        {
            if (null != positioning_)
            {
                positioning_.CameraShake(time, distance);
            }
        }

        /// <summary>
        /// 터치 제어 이벤트
        /// </summary>
        public void TouchEvent(bool touched)
        {
            // While touched, scrolling drives the camera and follow is paused. Release reverses
            // both.
            if(touched)
            {
                scrolling_.EnableScrolling(true);
                follow_.EnableFollow(false);
            }
            else
            {
                scrolling_.EnableScrolling(false);
                follow_.EnableFollow(true);
            }
        }

        /// <summary>
        /// 삭제된 액터를 수신합니다.
        /// </summary>
        /// <param name="actor"></param>
        private void OnUnlivedActor(Actor actor)
        {
            // Only the current target is cleared. The camera then stays still until SetTargetActor
            // is called again.
            if(target_ == actor)
            {
                target_ = null;
            }
        }
    }
}
