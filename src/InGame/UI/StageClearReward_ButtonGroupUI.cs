using UnityEngine;
using Common;

namespace InGame.UI
{
    // 스테이지클리어 버튼 그룹을 담당하는 클래스
    public class StageClearReward_ButtonGroupUI : Utility.MonoObject
    {
        // 팝업 ui
        [SerializeField]
        private StageClearRewardPopupUI popup_ui_ = null;

        // 메인메뉴 알림 표시 스프라이트
        [SerializeField]
        private UISprite main_noti_sprite_ = null;

        // 인벤토리메뉴 알림 표시 스프라이트
        [SerializeField]
        private UISprite inven_noti_sprite_ = null;

        // 대기 시간 레이블
        [SerializeField]
        private UILabel wait_time_label_ = null;
        // 타이머
        float timer_ = 0;
        // 대기 시간
        [SerializeField]
        private float wait_time_ = 5.0f;
                
        // 초기화
        public void Init()
        {
            // Reset on every open, so each showing gets the full countdown.
            timer_ = 0.0f;

            inven_noti_sprite_.SetActive(IsInvenNotiable());
            // Must follow the inventory badge, because IsMainNotiable reads that sprite's active
            // state.
            main_noti_sprite_.SetActive(IsMainNotiable());
        }

        // 초기화 해제
        public void UnInit()
        {  
        }

        // 프레임 이동부
        public void MoveFrame()
        {
            // The label shows wait_time_ - timer_ + 1, truncated. With wait 5, timer 0.3 shows 5
            // and timer 4.9 shows 1, so the last second before the advance reads 1.
            timer_ += Time.deltaTime;

            // When the countdown elapses, this acts as if the next-stage button were pressed.
            if(timer_ >= wait_time_)
            {
                popup_ui_.OnNextStageClick();
            }

            // 대기 시간 레이블 갱신
            wait_time_label_.text = StringTable.Format("KEY_STAGECLEAR_5", (int)Mathf.Max(0, (wait_time_ - timer_ + 1.0f)));
        }

        // 인벤토리 버튼 알림 이미지가 출력되야 하는지?
        public bool IsInvenNotiable()
        {
            // 제련할 수 있는 장비가 있는지?
            if (Common.AccountInfo<ItemInfoManager>.instance.smelter.HasSmeltableInItemList() == true)
                return true;

            // 장착 할 수 있는 장비가 있는지?
            if (Common.AccountInfo<ItemInfoManager>.instance.equiper.HasEquipmentItemEquipable() == true)
                return true;
            
            return false;
        }

        // 메인 버튼 알림 이미지가 출력되야 하는지?
        public bool IsMainNotiable()
        {
            // 인벤토리 알림이 있는지?
            if (inven_noti_sprite_.gameObject.activeSelf == true)
                return true;
            
            // 스킬 레벨업할 수 있는지?
            if (Common.AccountInfo<SkillInfoManager>.instance.HasLevelUpable() == true)
                return true;

            return false;
        }
    } 
}
