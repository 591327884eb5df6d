using UnityEngine;
using System.Collections.Generic;
using Common;

namespace InGame.UI
{
    // 스테이지 클리어 팝업 보상 정보 리스트를 담당하는 클래스
    public class StageClearReward_RewardInfoListUI : Utility.MonoObject
    {
        #region 보상 정보 리스트 UI 변수
        // 보상 정보 리스트 아이템 리스트
        [SerializeField]
        private List<StageClearReward_RewardInfoListItemUI> item_ui_list_ = null;
        #endregion

        #region 자식 변수
        // 아이탬 정렬 UI
        [SerializeField]
        private UITable table_ = null;
        #endregion

        #region 인스펙터 변수
        // 재 정렬 여부
        [SerializeField]
        private bool auto_setting_ = false;
        #endregion

        #region 함수
        // 초기화
        public void Init(List<RewardInfo> reward_info_list)
        {
            // Slots are fixed and pair with rewards by index. With 5 slots and 3 rewards, slots
            // 0–2 show and 3–4 are hidden. With 7 rewards, the last 2 are not displayed. An empty
            // list hides every slot.
            for(int i=0; i<item_ui_list_.Count; ++i)
            {
                if(i < reward_info_list.Count)
                {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(reward_info_list[i]);
                }
                else
                {
                    item_ui_list_[i].UnInit();
                    item_ui_list_[i].SetActive(false);
                }
            }

            // 재 정렬
            table_.Reposition();
        }

        // 초기화 해제
        public void UnInit()
        {
        }
        
        // 프레임 이동 함수
        public void MoveFrame()
        {
        }
        #endregion
    }
}
