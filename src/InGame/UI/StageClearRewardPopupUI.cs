using UnityEngine;
using System;
using System.Collections.Generic;

namespace InGame.UI
{
    // 스테이지클리어 보상만 담당하는 클래스
    public class StageClearRewardPopupUI : PopupUI
    {
        #region 이벤트
        // 나가기 버튼 클릭 시 발생 이벤트
        public OnExitGame onExitGame { get; set; }
        // 나가기 버튼 클릭 시 발생 이벤트 델리게이트
        public delegate void OnExitGame(Common.OutGamePageType page_type);
        
        // 다음 스테이지 진행 시 발생 이벤트
        public OnNextStage onNextStage { get; set; }
        // 다음 스테이지 진행 시 발생 이벤트 델리게이트
        public delegate void OnNextStage();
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
        // 스테이지 정보 UI
        [SerializeField]
        private StageClearReward_StageInfoUI stage_info_ui_ = null;
        // 보상 정보 리스트 UI
        [SerializeField]
        private StageClearReward_RewardInfoListUI reward_info_list_ui_ = null;
        // 인벤토리 정보 UI
        [SerializeField]
        private StageClearReward_InventoryInfoUI inventory_info_ui_ = null;
        // 버튼 그룹 UI
        [SerializeField]
        private StageClearReward_ButtonGroupUI button_group_ui_ = null;
        #endregion

        #region 변수
        // 페이지 타입
        private Common.OutGamePageType page_type_ = Common.OutGamePageType.Unknown;
        #endregion

        #region 프로퍼티
        // 팝업 UI 타입
        public override PopupUIType Type { get { return PopupUIType.StageClearReward; } }
        #endregion

        #region 함수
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
            stage_info_ui_.Init();
            // "reward_info_list" must be a non-null List<Common.RewardInfo>. A wrong type throws
            // InvalidCastException, and null fails in the list Init.
            reward_info_list_ui_.Init((List<Common.RewardInfo>)param["reward_info_list"]);
            inventory_info_ui_.Init();
            button_group_ui_.Init();
            // The children are set up first, so the open sequence shows this stage's rewards and a
            // fresh countdown.
            fsm_.SendEvent("OPEN_SEQ");
        }

        // 비활성화
        public override void Deactive()
        {
            // Teardown and the result callback wait for OnFinishClose, which the FSM calls when
            // closing ends.
            fsm_.SendEvent("CLOSE_SEQ");
        }

        // 프레임 이동부
        public override void MoveFrame()
        {
            stage_info_ui_.MoveFrame();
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
            // Children are released before the result is reported.
            stage_info_ui_.UnInit();
            reward_info_list_ui_.UnInit();
            inventory_info_ui_.UnInit();
            button_group_ui_.UnInit();

            // Unknown is the next-stage path, which the button group's countdown also takes. Other
            // values name the page to exit to. A null handler drops the choice.
            if(page_type_ == Common.OutGamePageType.Unknown)
            {
                if(onNextStage != null)
                {
                    onNextStage();
                }
            }
            else if(onExitGame != null)
            { 
                onExitGame(page_type_);
            }
        }

        // 인벤토리 버튼
        public void OnInventoryClick()
        {
            // page_type_ is set before closing because OnFinishClose reads it only after the close
            // sequence.
            page_type_ = Common.OutGamePageType.Inventory;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageClearReward);
        }

        // 메인화면으로 버튼
        public void OnMainViewClick()
        {
            page_type_ = Common.OutGamePageType.Lobby;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageClearReward);
        }

        // 다음 스테이지로
        public void OnNextStageClick()
        {
            page_type_ = Common.OutGamePageType.Unknown;
            Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.StageClearReward);
        }
        #endregion
    }
}
