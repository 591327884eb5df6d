using UnityEngine;

namespace InGame.UI
{
    // 스테이지실패 팝업만 담당하는 클래스
    public class StageFailPopupUI : PopupUI
    {
        // 나가기 버튼 클릭 시 발생 이벤트
        public OnExitGame onExitGame { get; set; }
        // 나가기 버튼 클릭 시 발생 이벤트 델리게이트
        public delegate void OnExitGame(Common.OutGamePageType page_type);

        // 다시하기 버튼 클릭 시 발생 이벤트
        public OnReplay onReplay { get; set; }
        // 다시하기 버튼 클릭 시 발생 이벤트 델리게이트
        public delegate void OnReplay();

        #region UI 변수
        // 활성화 대상 오브젝트
        [SerializeField]
        private GameObject root_object_ = null;
        // 비활성화 대상 오브젝트
        [SerializeField]
        private GameObject disable_obj_ = null;

        // root_object_ 컨트롤하는 FSM
        [SerializeField]
        private PlayMakerFSM fsm_ = null;
        #endregion
        
        // 로비 메뉴 그룹 UI
        [SerializeField]
        private StageFail_LobbyMenuGroupUI lobby_menu_group_ui_ = null;

        // 메인메뉴 알림 표시 스프라이트
        [SerializeField]
        private UISprite main_noti_sprite_ = null;

        // 대기 시간 레이블
        [SerializeField]
        private UILabel wait_time_label_ = null;
        // 타이머
        float timer_ = 0;
        // 대기 시간
        [SerializeField]
        private float wait_time_ = 5.0f;

        // 페이지 타입
        private Common.OutGamePageType page_type_ = Common.OutGamePageType.Unknown;

        // 팝업 UI 타입
        public override PopupUIType Type { get { return PopupUIType.StageFail; } }

        // 초기화
        public override void Init()
        {
            // Starts hidden until the FSM open sequence shows it.
            root_object_.SetActive(false);

            // FSM 변수 셋팅
            var root_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            // These strings must match variable names defined on the FSM.
            root_object.Value = root_object_;

            var disable_object = fsm_.FsmVariables.GetFsmGameObject("disable_object");
            disable_object.Value = disable_obj_;
        }

        // 초기화 해제
        public override void UnInit()
        {
        }

        // 활성화
        public override void Active(Utility.Params param)
        {   
            // Reset on every open, so each failure gets the full countdown.
            timer_ = 0.0f;
            // Init must run before the next line, because IsMainNotiable reads the badge sprites
            // that Init sets.
            lobby_menu_group_ui_.Init();
            main_noti_sprite_.SetActive(lobby_menu_group_ui_.IsMainNotiable());
            fsm_.SendEvent("OPEN_SEQ");
        }

        // 비활성화
        public override void Deactive()
        {
            // This only starts the close sequence. The choice is acted on in OnFinishClose.
            fsm_.SendEvent("CLOSE_SEQ");
        }

        // 프레임 이동부
        public override void MoveFrame()
        {
            // The label below shows wait_time_ - timer_ + 1, truncated. With wait 5, timer 0.3
            // shows 5 and timer 4.9 shows 1.
            timer_ += Time.deltaTime;

            if(timer_ >= wait_time_)
            {
                // When the countdown elapses without a choice, this takes the replay path.
                OnReplayClick();
            }

            // 대기 시간 레이블 갱신
            wait_time_label_.text = Common.StringTable.Format("KEY_STAGEFAIL_4", (int)Mathf.Max(0, (wait_time_ - timer_ + 1.0f)));
            lobby_menu_group_ui_.MoveFrame();
        }

        // 리프레시부
        public override void Refresh()
        {
        }

        // 닫히기 완료 함수 (FSM IF 호출 함수)
        public void OnFinishClose()
        {
            // The menu group is released before the result is reported.
            lobby_menu_group_ui_.UnInit();

            // 다시 도전 할 때
            if(page_type_ == Common.OutGamePageType.Unknown)
            {
                // Unknown means replay, either from the button or from the countdown. Other values
                // are the page to exit to. A missing handler drops the choice.
                if(onReplay != null)
                {
                    onReplay();
                }
            }
            // 다시 도전 할 때가 아닌 (나갈때)
            else if(onExitGame != null)
            { 
                onExitGame(page_type_);
            }
        }

        // 메인화면으로 버튼
        public void OnMainViewClick()
        {
            // page_type_ must be set before closing, because OnFinishClose reads it only after the
            // close sequence ends.
            page_type_ = Common.OutGamePageType.Lobby;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 던전 선택 버튼
        public void OnDungeonSelectClick()
        {
            page_type_ = Common.OutGamePageType.Dungeon;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 다시 도전하기 버튼
        public void OnReplayClick()
        {
            // Unknown is the value that OnFinishClose treats as replay.
            page_type_ = Common.OutGamePageType.Unknown;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 인벤토리 버튼
        public void OnInventoryClick()
        {
            page_type_ = Common.OutGamePageType.Inventory;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 스킬 버튼
        public void OnSkillClick()
        {
            page_type_ = Common.OutGamePageType.Skill;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 제단 버튼
        public void OnElixirClick()
        {
            page_type_ = Common.OutGamePageType.Elixir;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 퀘스트 버튼
        public void OnQuestClick()
        {
            page_type_ = Common.OutGamePageType.Quest;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }

        // 상점 버튼
        public void OnShopClick()
        {
            page_type_ = Common.OutGamePageType.Shop;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageFail);
        }
    }
}
