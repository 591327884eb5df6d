using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 로얄 로드 조작 스타일의 주변 적 감지 시스템
    /// </summary>
    public class ActorTargetingSystem : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; the last instance to wake wins.
        /// </summary>
        public static ActorTargetingSystem instance = null;    //!< 인스턴스

        
        [SerializeField]
        private CameraObject game_camera_ = null;   //!< 현재 게임에서 사용하는 카메라 정보

        [SerializeField]
        private float angle = 0f;               //!< 손가락이 그려진 방향에서 몇각도까지 찾을 것인지 알려주시오.

        private PlayerActor owner_ = null;          //!< 소유자 액터
        private Vector3 start_screen_pos_ = Vector3.zero;  //!< 최초 터치한 위치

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
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {

        }

        /// <summary>
        /// 소유자 액터를 설정합니다.
        /// </summary>
        /// <param name="owner"></param>
        public void SetOwnerActor(PlayerActor owner)
        {
            // 예외처리
            if(owner == null)
            {
                return;
            }

            // A null owner is ignored and the previous owner is kept.
            owner_ = owner;
        }

        /// <summary>
        /// 터치 이벤트
        /// </summary>
        public void TouchEvent(bool touched)
        {
            // Only one-finger gestures count. With any other finger count, neither the start
            // position is recorded nor the target changed.
            if(Input.touchCount == 1)
            {
                if(touched)
                {
                    // 터치된 위치 기록
                    start_screen_pos_ = Input.touches[0].position;
                }
                else
                {
                    // 터치 방향으로 액터 찾기
                    ChangeTargetActor(start_screen_pos_, Input.touches[0].position);
                }
            }
        }

        private void ChangeTargetActor(Vector3 start_screen_pos, Vector3 end_creen_pos)
        {
            // 화면 방향 추출
            Vector3 dir = ScreenDir2CameraDir(start_screen_pos_, Input.mousePosition);

            // 화면 방향으로 제일 가까이 있는 적 찾기
            var actor = ActorManager.instance.FindNearLiveActorInAngle(ActorType.Monster, owner_.position, dir, angle);

            // 찾은 액터가 없을 경우
            if(actor == null)
            {
                return;
            }

            // 인식범위 보다 멀리있을 때
            if(owner_.ability.perceptionRange < Vector3.Distance(owner_.position, actor.position))
            {
                return;
            }

            // 타겟 액터를 변경
            owner_.ChangeTargetActor(actor);
        }

        /// <summary>
        /// 스크린 방향을 카메라 방향 기준으로 바꿔줍니다.
        /// </summary>
        /// <returns></returns>
        private Vector3 ScreenDir2CameraDir(Vector3 start_screen_pos, Vector3 end_screen_pos)
        {
            // 스크린 방향 구하기
            Vector3 screen_dir = end_screen_pos - start_screen_pos;

            // Screen x maps to the camera's right and screen y to its forward. Example: an upward
            // swipe of 100 px with a camera yawed 90° gives (100, 0, 0). The vector keeps its
            // pixel length and is not normalized.
            return game_camera_.rotation * new Vector3(screen_dir.x, 0, screen_dir.y);
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
