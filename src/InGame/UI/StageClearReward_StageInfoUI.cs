/*
 * Fills the stage clear popup's dungeon icon and stage name from the account's selected dungeon
 * each time Init runs; UnInit and MoveFrame do nothing.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
    // 스테이지클리어 던전 정보 UI를 담당하는 클래스
    public class StageClearReward_StageInfoUI : Utility.MonoObject
    {
        // 던전 아이콘 텍스쳐
        [SerializeField]
        private UITexture dungeon_icon_texture_ = null;
        // 스테이지 이름 레이블
        [SerializeField]
        private UILabel stage_name_label_ = null;

        // 초기화
        public void Init()
        {
            var dungeon_info = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
            if(dungeon_info == null)
            {
                // With no selected dungeon, both widgets keep whatever they showed before.
                return;
            }
            dungeon_icon_texture_.mainTexture = dungeon_info.dungeonTableData.iconTexture;

            var selected_stage_info = dungeon_info.selectedStageInfo;
            // The icon is already set, so a missing stage leaves only the name label stale.
            if(selected_stage_info != null)
            {
                stage_name_label_.text = selected_stage_info.name;
            }
        }

        // 초기화 해제
        public void UnInit()
        {
        }
        
        // 프레임 이동 함수
        public void MoveFrame()
        {
        }
    }
}
