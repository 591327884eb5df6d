using UnityEngine;
using System.Collections.Generic;

namespace InGame
{
    /// <summary>
    /// 카메라 컨트롤러 매니져
    /// </summary>
    public class CameraControllerManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; the last instance to wake wins.
        /// </summary>
        public static CameraControllerManager instance = null;     //!< 인스턴스

        [SerializeField]
        private CameraObject camera_object_ = null;    //!< 카메라 오브젝트

        private CameraControllerImpl actived_camera_controller_ = null;    //!< 현재 활성화 되어있는 카메라 연산 정보

        /// <summary>
        /// Editor helper. When ticked, the next edit-mode OnDrawGizmos refills controller_list_
        /// from the children and unticks itself.
        /// </summary>
        [SerializeField]
        private bool auto_setting_ = false;    //!< 유니티 편집 자동 호출 기능

        [SerializeField]
        private List<CameraControllerImpl> controller_list_ = new List<CameraControllerImpl>();  //!< 카메라 연산 리스트

        /// <summary>
        /// Built from controller_list_ in Init and emptied in UnInit.
        /// </summary>
        private Dictionary<CameraControllerType, CameraControllerImpl> controller_dict_ = new Dictionary<CameraControllerType, CameraControllerImpl>(); //!< 카메라 연산을 참조할 딕셔너리

        /// <summary>
        /// 현재 활성화 되어있는 연산의 정보를 알려줍니다.
        /// </summary>
        public CameraController activedCameraController
        {
            get { return actived_camera_controller_; }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            foreach(var v in controller_list_)
            {
                // Dictionary.Add throws if two controllers report the same controllerType, or if
                // Init runs twice without UnInit.
                controller_dict_.Add(v.controllerType, v);
                // Assigned before v.Init so Init can already use cameraObject.
                v.cameraObject = camera_object_;
                v.Init();
            }
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
            // The active controller gets Deactived before its UnInit.
            DeactiveCameraController();

            foreach(var v in controller_list_)
            {
                v.UnInit();
            }

            // controller_list_ is kept, so a later Init can rebuild the dictionary.
            controller_dict_.Clear();
        }

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {
            if(null != actived_camera_controller_)
            {
                actived_camera_controller_.MoveFrame();
            }
        }

        /// <summary>
        /// 활성화할 연산을 검색해서 성공시 true, 실패시 false를 반환합니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.ChangeCameraControllerByType</wiki>
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool ChangeCameraControllerByType(CameraControllerType type)
        {
            CameraControllerImpl result = null;
            // An unknown type leaves the active controller unchanged and returns false.
            if (controller_dict_.TryGetValue(type, out result))
            {
                // 현재 활성화 되어 있는 연산의 비활성화 호출
                if(null != actived_camera_controller_)
                {
                    // The old controller is deactivated before the new one is activated. Switching
                    // to the already-active type calls Deactived and then Actived on the same
                    // controller.
                    actived_camera_controller_.Deactived();
                }

                actived_camera_controller_ = result;

                // 연산의 활성화 호출
                if (null != actived_camera_controller_)
                {
                    actived_camera_controller_.Actived();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 카메라 연산을 비활성화 합니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.DeactiveCameraController</wiki>
        /// </summary>
        public void DeactiveCameraController()
        {
            if(null != actived_camera_controller_)
            {
                actived_camera_controller_.Deactived();
                actived_camera_controller_ = null;
            }
        }

        /// <summary>
        /// 현재 등록된 연산의 갯수를 알려줍니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.GetCountOfCameraController</wiki>
        /// </summary>
        /// <returns></returns>
        public int GetCountOfCameraController()
        {
            return controller_list_.Count;
        }

        /// <summary>
        /// 리스트 인덱스에 해당하는 연산 정보를 넘겨줍니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.GetCameraControllerByIndex</wiki>
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CameraController GetCameraControllerByIndex(int index)
        {
            if(index < controller_list_.Count)
            {
                return controller_list_[index];
            }

            return null;
        }

        /// <summary>
        /// 매니져에 등록된 연산 정보를 이용해서 검색합니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.GetCameraControllerByUID</wiki>
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public CameraController GetCameraControllerByUID(CameraControllerType type)
        {
            CameraControllerImpl result = null;
            if (controller_dict_.TryGetValue(type, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// 등록된 3인칭 카메라 연산 정보를 검색해 반환합니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.Get3PersonCameraController</wiki>
        /// </summary>
        public ThirdPersonCameraController GetThirdPersonCameraController()
        {
            CameraControllerImpl result = null;
            if (controller_dict_.TryGetValue(CameraControllerType.ThirdPerson, out result))
            {
                // as yields null if the registered controller does not implement
                // ThirdPersonCameraController.
                return result as ThirdPersonCameraController;
            }

            return null;
        }

        /// <summary>
        /// 등록된 스테이지 클리어 결과 시점 카메라 연산 정보를 검색해 반환합니다.
        /// <wiki>#스크립트_시스템.CameraControllerManager.GetStageClearResultCameraController</wiki>
        /// </summary>
        /// <returns></returns>
        public StageClearResultCameraController GetStageClearResultCameraController()
        {
            CameraControllerImpl result = null;
            if(controller_dict_.TryGetValue(CameraControllerType.StageClearResult, out result))
            {
                // as yields null if the registered controller does not implement
                // StageClearResultCameraController.
                return result as StageClearResultCameraController;
            }

            return null;
        }

        /// <summary>
        /// 기즈모를 그릴 때 호출되는 함수
        /// </summary>
        private void OnDrawGizmos()
        {
            // 유니티 편집 모드에서 실행되었는지 여부
            if(Application.isPlaying)
            {
                // Edit mode only, so the serialized list is never rebuilt during play.
                return;
            }

            // bool 값이 체크 되어있는 경우
            if (auto_setting_)
            {
                // 리스트 초기화
                controller_list_.Clear();

                // GetComponentsInChildren without arguments skips inactive objects and includes
                // this object's own components.
                controller_list_.AddRange(GetComponentsInChildren<CameraControllerImpl>());

                // bool 값 해제
                auto_setting_ = false;
            }
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
