using System.Collections.Generic;
using UnityEngine;

namespace InGame.UI
{
    // 튜토리얼 팝업 UI 클래스
    public class TutorialPopupUI : PopupUI
    {
        // 닫힐 때 발생 이벤트
        public OnClose onClose { get; set; }
        // 닫힐 때 발생 이벤트 델리게이트
        public delegate void OnClose();

        #region UI 변수
        // 활성화 대상 오브젝트
        [SerializeField]
        private GameObject root_object_ = null;

        // 튜토리얼 페이지 오브젝트 목록 (오브젝트 이름으로 찾는다)
        [SerializeField]
        private List<GameObject> page_object_list_ = null;
        #endregion

        // 팝업 UI 타입
        public override PopupUIType Type { get { return PopupUIType.Tutorial; } }

        // 초기화
        public override void Init()
        {
            root_object_.SetActive(false);
        }

        // 초기화 해제
        public override void UnInit()
        {
        }

        // 활성화
        // param["PAGE"] 보여줄 페이지 오브젝트 이름
        public override void Active(Utility.Params param)
        {
            string page_name = (string)param["PAGE"];

            // Only the page whose object name matches is shown.
            foreach (GameObject page_object in page_object_list_)
            {
                page_object.SetActive(page_object.name == page_name);
            }

            root_object_.SetActive(true);
        }

        // 비활성화
        public override void Deactive()
        {
            root_object_.SetActive(false);

            if (onClose != null)
            {
                onClose();
            }
        }

        // 프레임 이동부
        public override void MoveFrame()
        {
        }

        // 리프레시부
        public override void Refresh()
        {
        }
    }
}
