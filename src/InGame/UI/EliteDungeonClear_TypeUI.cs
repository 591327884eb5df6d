/*
 * One clear-condition line whose label turns grey when the condition is not met.
 */
namespace InGame.UI
{
    using UnityEngine;
    using Utility;

    public class EliteDungeonClear_TypeUI : MonoObject
    {
        [SerializeField]
        private UILabel description_label_;
        private Color default_color_ = Color.white;
        private bool is_set_default_color_;

        /// <summary>
        /// Captures the label's authored colour once, before any grey is applied; without the flag,
        /// a call after SetClear(false) would save grey as the default and never restore the
        /// original.
        /// </summary>
        private void InitDefaultColor()
        {
            if (!this.is_set_default_color_)
            {
                this.default_color_ = this.description_label_.color;
                this.is_set_default_color_ = true;
            }
        }

        public void SetClear(bool clear)
        {
            this.InitDefaultColor();
            this.description_label_.color = !clear ? Color.grey : this.default_color_;
        }

        public void SetDescription(string description)
        {
            this.description_label_.text = description;
        }
    }
}
