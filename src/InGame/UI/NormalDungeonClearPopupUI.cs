using UnityEngine;
using System;
using System.Collections.Generic;

namespace InGame.UI
{
    // 일반 던전 클리어 팝업만 담당하는 클래스
    public class NormalDungeonClearPopupUI : PopupUI
    {
        #region 이벤트
        // 나가기 버튼 클릭 시 발생 이벤트
        public OnExitGame onExitGame { get; set; }
        // 나가기 버튼 클릭 시 발생 이벤트 델리게이트
        public delegate void OnExitGame(Common.OutGamePageType page_type);

        // 다음 던전 버튼 클릭 시 발생 이벤트
        public OnNextDungeon onNextDungeon { get; set; }
        // 다음 던전 버튼 클릭 시 발생 이벤트 델리게이트
        public delegate void OnNextDungeon();
        #endregion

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

        #region 자식 변수
        // 던전 정보 UI
        [SerializeField]
        private NormalDungeonClear_DungeonInfoUI dungeon_info_ = null;
        // 보상 정보 리스트 UI
        [SerializeField]
        private NormalDungeonClear_RewardInfoListUI reward_info_list_ui_ = null;
        // 인벤토리 정보 UI
        [SerializeField]
        private NormalDungeonClear_InventoryInfoUI inventory_info_ui_ = null;
        // 버튼 그룹 UI
        [SerializeField]
        private NormalDungeonClear_ButtonGroupUI button_group_ui_ = null;
        #endregion

        #region 변수
        // 페이지 타입
        private Common.OutGamePageType page_type_ = Common.OutGamePageType.Unknown;
        #endregion

        #region 프로퍼티
        // 팝업 UI 타입
        public override PopupUIType Type { get { return PopupUIType.NormalDungeonClear; } }
        #endregion

        #region 함수
        // 초기화
        public override void Init()
        {
            // Starts hidden, so nothing shows until the FSM open sequence runs.
            root_object_.SetActive(false);

            // FSM 변수 셋팅
            var root_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            // "root_object" and "disable_object" must match variable names defined on the FSM, or
            // these objects never reach it.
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
            dungeon_info_.Init();
            // The caller must pass "reward_info_list" as a non-null List<Common.RewardInfo>.
            // Another type throws InvalidCastException, and null fails inside the list Init.
            reward_info_list_ui_.Init((List<Common.RewardInfo>)param["reward_info_list"]);
            inventory_info_ui_.Init();
            button_group_ui_.Init();
            // Children are filled before the open sequence starts, so it shows this dungeon's
            // results.
            fsm_.SendEvent("OPEN_SEQ");
        }

        // 비활성화
        public override void Deactive()
        {
            // This only starts the close sequence. Children are released and the choice is
            // reported later, in OnFinishClose.
            fsm_.SendEvent("CLOSE_SEQ");
        }

        // 프레임 이동부
        public override void MoveFrame()
        {
            dungeon_info_.MoveFrame();
            reward_info_list_ui_.MoveFrame();
            inventory_info_ui_.MoveFrame();
            button_group_ui_.MoveFrame();
        }

        // 리프레시부
        public override void Refresh()
        {
        }

        // 닫히기 완료 함수 (FSM IF 호출 함수)
        public void OnFinishClose()
        {
            // Children are released before the result callback runs.
            dungeon_info_.UnInit();
            reward_info_list_ui_.UnInit();
            inventory_info_ui_.UnInit();
            button_group_ui_.UnInit();

            // Unknown means the next-dungeon button was chosen, and any other value is the page to
            // exit to. With no handler attached, the choice is dropped.
            if(page_type_ == Common.OutGamePageType.Unknown)
            {
                if(onNextDungeon != null)
                {
                    onNextDungeon();
                }
            }
            else if(onExitGame != null)
            { 
                onExitGame(page_type_);
            }
        }

        // 던전선택UI다시열기 버튼
        public void OnDungeonSelectClick()
        {
            // page_type_ must be set before closing, because OnFinishClose reads it only after the
            // close sequence ends.
            page_type_ = Common.OutGamePageType.Dungeon;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.NormalDungeonClear);
        }

        // 메인화면으로 버튼
        public void OnMainViewClick()
        {
            page_type_ = Common.OutGamePageType.Lobby;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.NormalDungeonClear);
        }

        // 다음 던전으로
        public void OnNextDungeonClick()
        {
            page_type_ = Common.OutGamePageType.Unknown;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.NormalDungeonClear);
        }
        #endregion
    }
}
