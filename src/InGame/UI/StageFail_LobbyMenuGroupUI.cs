using UnityEngine;
using Common;

namespace InGame.UI
{
    /// <summary>
    /// Sets the badge on each lobby menu button of the fail popup. Account state is read only in
    /// Init, so badges stay fixed while the popup is open. IsMainNotiable reads these badges, so it
    /// is meaningful only after Init.
    /// </summary>
    public class StageFail_LobbyMenuGroupUI : Utility.MonoObject
    {
        // 인벤토리 버튼 알림 표시 스프라이트
        [SerializeField]
        private UISprite inven_noti_sprite_ = null;
        // 스킬 버튼 알림 표시 스프라이트
        [SerializeField]
        private UISprite skill_noti_sprite_ = null;
        // 제단 버튼 알림 표시 스프라이트
        [SerializeField]
        private UISprite elixer_noti_sprite_ = null;
        // 퀘스트 버튼 알림 표시 스프라이트
        [SerializeField]
        private UISprite quest_noti_sprite_ = null;
        // 상점 버튼 알림 표시 스프라이트
        [SerializeField]
        private UISprite shop_noti_sprite_ = null;

        // 초기화
        public void Init()
        {
            // 인벤 버튼 알림 활성화 여부 설정
            inven_noti_sprite_.SetActive(IsInvenNotiable());
            // 스킬 버튼 알림 활성화 여부 설정
            skill_noti_sprite_.SetActive(IsSkillNotiable());
            // 제단 버튼 알림 활성화 여부 설정
            elixer_noti_sprite_.SetActive(IsElixirNotiable());
            // 퀘스트 버튼 알림 활성화 여부 설정
            quest_noti_sprite_.SetActive(IsQuestNotiable());
            // 상점 버튼 알림 활성화 여부 설정
            shop_noti_sprite_.SetActive(IsShopNotiable());
        }

        // 초기화 해제
        public void UnInit()
        {
        }

        // 프레임 이동부
        public void MoveFrame()
        {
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
        
        // 스킬 버튼 알림 이미지가 출력되야 하는지?
        public bool IsSkillNotiable()
        {
            // 레벨업 할 수 있는 스킬이 있는지?
            if (Common.AccountInfo<SkillInfoManager>.instance.HasLevelUpable() == true)
                return true;
            return false;
        }

        // 제단 버튼 알림 이미지가 출력되야 하는지?
        public bool IsElixirNotiable()
        {
            // 선택한 아바타가 있는지?
            var selected_avatar_info = Common.AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
            // Without a selected avatar there are no elixir slots to check, so there is no badge.
            if(selected_avatar_info == null)
            { 
                return false;
            }

            // 제련 가능한 정수 슬롯이 있는지?
            if (Common.AccountInfo<ElixirInfoManager>.instance.IsElixirSlotSmeltableAll(selected_avatar_info.elixirSlotUID) == true)
                return true;
            return false;
        }

        // 퀘스트 버튼 알림 이미지가 출력되야 하는지?
        public bool IsQuestNotiable()
        {
            // 항시 필요한 수령 가능한 업적이 있는지?
            if (Common.AccountInfo<QuestInfoManager>.instance.HasGainableOfAlwaysUnlockQuest() == true)
                return true;
            return false;
        }

        // 상점 버튼 알림 이미지가 출력되야 하는지?
        public bool IsShopNotiable()
        {
            return false;
        }

        // 메인 버튼 알림 이미지가 출력되야 하는지?
        public bool IsMainNotiable()
        {
            // 인벤토리 알림이 있는지?
            if (inven_noti_sprite_.gameObject.activeSelf == true)
                return true;

            // 스킬 알림이 있는지?
            if (skill_noti_sprite_.gameObject.activeSelf == true)
                return true;

            // 제단 알림이 있는지?
            if (elixer_noti_sprite_.gameObject.activeSelf == true)
                return true;

            // 퀘스트 알림이 있는지?
            if (quest_noti_sprite_.gameObject.activeSelf == true)
                return true;

            // 상점 알림이 있는지?
            if (shop_noti_sprite_.gameObject.activeSelf == true)
                return true;
            // Reached only when none of the five button badges is active.
            return false;
        }
    } 
}
