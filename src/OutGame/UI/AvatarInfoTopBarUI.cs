/*
 * Shows the selected avatar's name, level and experience in a top bar. The three small widget
 * classes each turn one value into label or progress-bar text. AvatarInfoTopBarUI looks up the
 * avatar and writes the name once in Active, then pushes experience and level to the widgets on
 * every MoveFrame. The level and experience stay blank until an avatar is cached.
 */
using UnityEngine;
using Utility;
using Common;

namespace OutGame.UI
{
    public class AvatarInfo_ExpUI : MonoObject
    {
        [SerializeField] private UILabel exp_label_ui_ = null;
        [SerializeField] private UIProgressBar exp_bar_ui_ = null;

        /// <summary>
        /// The "P" format multiplies by 100 and uses the current culture's percent pattern. For
        /// example, 0.256 shows as about "25.60 %" while the bar gets the raw 0.256.
        /// </summary>
        public void SetExp(float exp_rate)
        {
            exp_label_ui_.text = string.Format("{0:P}", exp_rate);
            exp_bar_ui_.value = exp_rate;
        }
    }

    public class AvatarInfo_LevelUI : MonoObject
    {
        [SerializeField] private UILabel level_label_ = null;

        public void SetLevel(int level)
        {
            // For example, level 7 becomes "Lv.7".
            level_label_.text = string.Format("Lv.{0}", level);
        }
    }

    public class AvatarInfo_NameUI : MonoObject
    {
        [SerializeField] private UILabel name_label_ = null;

        public void SetName(string name)
        {
            name_label_.text = name;
        }
    }

    public class AvatarInfoTopBarUI : TopBarUI
    {
        [SerializeField] private AvatarInfo_ExpUI exp_ui_ = null;
        [SerializeField] private AvatarInfo_LevelUI level_ui_ = null;
        [SerializeField] private AvatarInfo_NameUI name_ui_ = null;

        /// <summary>
        /// Cached when the bar is activated. While it is null, MoveFrame writes nothing, so the
        /// level and experience widgets keep whatever they last showed.
        /// </summary>
        private Common.AvatarInfo avatar_ = null;

        private AvatarInfoTopbarEventListener listener_ = null;
        public AvatarInfoTopbarEventListener listener
        {
            get { return listener_; }
        }

        public override TopBarFlags Type
        {
            get { return TopBarFlags.AvatarInfo; }
        }

        public override void Init()
        {
            SetActive(false);
        }

        public override void UnInit()
        {

        }

        public override void Active(TopbarEventListener listener)
        {
            SetActive(true);

            // The shared listener is cast with "as". If it is not an
            // AvatarInfoTopbarEventListener, this becomes null rather than throwing.
            listener_ = listener as AvatarInfoTopbarEventListener;

            // The avatar is read only here, so a change of selected avatar shows only after the
            // next Active. Its level and experience are still re-read every frame.
            avatar_ = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;

            name_ui_.SetName(AccountInfoManager.instance.userName);
        }

        public override void Deactive()
        {
            SetActive(false);
        }

        public override void MoveFrame()
        {
            if (null != avatar_)
            {
                exp_ui_.SetExp(avatar_.relativeExpRate);
                level_ui_.SetLevel(avatar_.level);
            }
        }

        public override void Refresh()
        {

        }
    }
}
