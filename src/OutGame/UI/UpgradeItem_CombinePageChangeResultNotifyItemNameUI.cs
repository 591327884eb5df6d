/*
 * Shows the predicted combine result. The grade picks a sprite named "grade_N" (grade 3 gives
 * "grade_3"), and the name is put into a format string from the string table.
 */
using Common;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageChangeResultNotifyItemNameUI : MonoObject
    {
        [SerializeField]
        UISprite grade_sprite_;
        [SerializeField]
        UILabel  name_label_;

        public void SetGrade(int grade)
        {
            grade_sprite_.spriteName = string.Format("grade_{0}", grade);
        }

        public void SetEquipmentName(string name)
        {
            name_label_.text = StringTable.Format("KEY_SMELTEQUIPMENTITEM_32", name);
        }
    }
}
