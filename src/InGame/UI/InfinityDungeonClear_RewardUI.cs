/*
 * One reward slot with an icon texture and a count label formatted with thousands separators.
 */
namespace InGame.UI
{
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Utility;

    public class InfinityDungeonClear_RewardUI : MonoObject
    {
        [SerializeField]
        private UITexture icon_texture_;
        [SerializeField]
        private UILabel count_label_;

        public void SetCount(int count)
        {
            // A count of 25000 displays as "25,000".
            this.count_label_.text = string.Format("{0:#,##0}", count);
        }

        public void SetIconTexture(Texture texture)
        {
            // A null texture keeps whatever icon was set before.
            if (null != texture)
            {
                this.icon_texture_.mainTexture = texture;
            }
        }
    }
}
