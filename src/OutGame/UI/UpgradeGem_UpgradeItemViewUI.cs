/*
 * Fills the top half of the gem upgrade page: the gem's name and slot picture, plus the
 * change-result preview, which gets the same gem info. Init and Refresh draw both parts.
 * RefreshChangeResult redraws only the preview, which the page calls without touching the name or
 * slot. UnInit clears the info here and in the preview.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_UpgradeItemViewUI : MonoObject
    {
        #region Editor
        [SerializeField]
        UpgradeGem_UpgradeItemViewNameUI     name_ui_;
        [SerializeField]
        Slot_ItemUI                          slot_ui_;
        [SerializeField]
        UpgradeGem_UpgradeItemViewChangeResultUI     change_result_ui_;
        #endregion

        // info
        GemItemInfo info_;

        #region PublicMethod
        public void Init(GemItemInfo info)
        {
            info_ = info;
            // The preview is initialised before this view's own FillUI runs.
            change_result_ui_.Init(info_);
            FillUI();
        }

        public void UnInit()
        {
            info_ = null;
            change_result_ui_.UnInit();
        }

        public void Refresh()
        {
            FillUI();
            change_result_ui_.Refresh();
        }

        public void MoveFrame()
        {
            change_result_ui_.MoveFrame();
        }

        public void RefreshChangeResult()
        {
            change_result_ui_.Refresh();
        }
        #endregion

        #region PrivateMethod
        void FillUI()
        {
            // The name is taken from the info object and written as given.
            name_ui_.SetName(info_.name);
            slot_ui_.SetItemInfo(info_);
        }
        #endregion

        #region UnitySystemEvent
        #endregion
    }
}
