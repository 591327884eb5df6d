/*
 * Shows the selected dungeon's icon and the name of its selected stage on the normal clear popup.
 */
namespace InGame.UI
{
    using Common;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Utility;

    public class NormalDungeonClear_DungeonInfoUI : MonoObject
    {
        [SerializeField]
        private UITexture dungeon_icon_texture_;
        [SerializeField]
        private UILabel stage_name_label_;

        public void Init()
        {
            DungeonInfo selectedDungeonInfoBySelectedType = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
            // With no selected dungeon nothing is written, and the icon and label keep their
            // previous contents.
            if (selectedDungeonInfoBySelectedType != null)
            {
                this.dungeon_icon_texture_.mainTexture = selectedDungeonInfoBySelectedType.dungeonTableData.iconTexture;
                Common.StageInfo selectedStageInfo = selectedDungeonInfoBySelectedType.selectedStageInfo;
                // A missing stage leaves the stage label unchanged, while the icon is still
                // updated.
                if (selectedStageInfo != null)
                {
                    this.stage_name_label_.text = selectedStageInfo.name;
                }
            }
        }

        public void MoveFrame()
        {
        }

        public void UnInit()
        {
        }
    }
}
