/*
 * One reward slot with an icon texture and a count label formatted with thousands separators.
 */
namespace InGame.UI
{
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Utility;

    public class DailyDungeonClear_RewardUI : MonoObject
    {
        [SerializeField]
        private UITexture icon_texture_;
        [SerializeField]
        private UILabel count_label_;

        public void SetCount(int count)
        {
            // For example, 1234567 becomes "1,234,567" and 0 becomes "0".
            this.count_label_.text = string.Format("{0:#,##0}", count);
        }

        public void SetIconTexture(Texture texture)
        {
            // A null texture leaves the previously assigned icon in place.
            if (null != texture)
            {
                this.icon_texture_.mainTexture = texture;
            }
        }
    }
}
