/*
 * Sends one EquipmentItemInfo to the status panel and the part-name panel, one setter call per
 * value. info is read without a null check.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewEquipmentInfoUI : Utility.MonoObject
    {
        [SerializeField, MyGUILabel, Label("ステータスUI")]
        private Avatar_ItemStatusViewEquipmentInfoStatusUI status_ui_ = default;

        [SerializeField, MyGUILabel, Label("部位名前UI")]
        private Avatar_ItemStatusViewEquipmentInfoPartsNameUI parts_name_ui_ = default;


        public void SetEquipmentInfo(EquipmentItemInfo info)
        {
            status_ui_.SetBattlePower(info.GetBattlePower());
            status_ui_.SetGrade(info.grade);
            status_ui_.SetEnhanceLevel(info.enhanceLevel);
            status_ui_.SetLevel(info.level, info.maxLevel);
            // The rate is passed to the bar unchanged.
            status_ui_.SetLevelProgress(info.relativeExpRate);
            parts_name_ui_.SetName(info.equipmentName);
        }
    }
}
