using UnityEngine;
using Common;

namespace InGame.UI
{
    // 스테이지 클리어 팝업 인벤토리 정보 UI를 담당하는 클래스
    public class StageClearReward_InventoryInfoUI : Utility.MonoObject
    {
        #region 인벤토리 UI 변수
        // 인벤토리 가득참 메시지 오브젝트
        [SerializeField]
        private GameObject max_inventory_msg_obj_ = null;

        // 인벤토리 아이템 개수 레이블
        [SerializeField]
        private UILabel inventory_count_label_ = null;

        // 인벤토리 아이템 개수 레이블 텍스트 평향시 색상
        [SerializeField]
        private UnityEngine.Color normal_color_ = UnityEngine.Color.white;
        // 인벤토리 아이템 개수 레이블 텍스트 꽉참시 색상
        [SerializeField]
        private UnityEngine.Color max_color_ = UnityEngine.Color.red;
        #endregion

        #region 함수
        // 초기화
        public void Init()
        {   
            // 인벤토리 아이템 개수 레이블 셋팅
            inventory_count_label_.text = string.Format("{0}/{1}", AccountInfo<ItemInfoManager>.instance.inventory.GetCountOfItemInfo(), AccountInfo<ItemInfoManager>.instance.inventory.maxSlotCount);
            // 인벤토리 아이템 개수 레이블 텍스트 색상 셋팅
            inventory_count_label_.color = AccountInfo<ItemInfoManager>.instance.inventory.isMaxCount == false ? normal_color_ : max_color_;

            // 인벤토리 가득참 메시지 활성화/비활성화
            max_inventory_msg_obj_.SetActive(AccountInfo<ItemInfoManager>.instance.inventory.isMaxCount);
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
