/*
 * Drives the gem upgrade page: a PlayMaker FSM plays the open and close sequences, and two child
 * views show the selected gem and its materials. Init gives the FSM obj_ as its "root_object"
 * variable and hides that object. Active starts the open sequence, stores the listener, then gives
 * both views the same selectedInfo taken from the SmeltGemItemState singleton. The child views
 * reach the material selection system through the listener property. MoveFrame and Refresh are
 * passed on to both views, and two narrower methods redraw only one view each.
 */
using System;
using Common;
using Common.UI;
using HutongGames.PlayMaker;
using UnityEngine;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGemPageUI : PageUI
    {
        public override PageUIType Type { get { return PageUIType.SmeltGemItem; } }

        public UpgradeGemPageEventListener listener { get { return listener_; } }

        #region Editor
        [SerializeField]
        PlayMakerFSM                         fsm_;
        [SerializeField]
        GameObject                           obj_;
        [SerializeField]
        UpgradeGem_UpgradeItemViewUI         upgrade_item_view_ui_;
        [SerializeField]
        UpgradeGem_MaterialItemViewUI        material_item_view_ui_;
        #endregion

        #region Override
        public override void Init()
        {
            // Binds obj_ to the FSM variable named "root_object" so that the FSM's states act on
            // this object.
            var fsm_object   = fsm_.FsmVariables.GetFsmGameObject("root_object");
            fsm_object.Value = obj_;
            obj_.SetActive(false);
        }

        public override void UnInit()
        {
        }

        public override void Active(PageEventListener listener)
        {
            fsm_.SendEvent("OPEN_START_SEQ");
            // The `as` cast gives null for any other listener type. The listener must be stored
            // before the views' Init, because their FillUI reads the selection system through the
            // listener property.
            listener_ = listener as UpgradeGemPageEventListener;
            upgrade_item_view_ui_.Init(State<SmeltGemItemState>.Instance.selectedInfo);
            material_item_view_ui_.Init(State<SmeltGemItemState>.Instance.selectedInfo);
        }

        public override void Deactive()
        {
            // The views drop their info before the close sequence starts, so a later Refresh
            // cannot use the previous gem.
            upgrade_item_view_ui_.UnInit();
            material_item_view_ui_.UnInit();
            fsm_.SendEvent("CLOSE_START_SEQ");
        }

        public override void MoveFrame()
        {
            upgrade_item_view_ui_.MoveFrame();
            material_item_view_ui_.MoveFrame();
        }

        public override void Refresh()
        {
            upgrade_item_view_ui_.Refresh();
            material_item_view_ui_.Refresh();
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Redraws only the selection markers of the material list, with no reload from the
        /// smelter.
        /// </summary>
        public void RefreshMaterialView()
        {
            material_item_view_ui_.RefreshMaterialView();
        }

        /// <summary>
        /// Redraws only the result preview, for example after the set of selected materials
        /// changes.
        /// </summary>
        public void RefreshChangeResult()
        {
            upgrade_item_view_ui_.RefreshChangeResult();
        }
        #endregion

        #region PrivateMethods
        #endregion

        #region UnitySystemEvent
        #endregion

        #region EventListener
        #endregion
        /// <summary>
        /// Set in Active and read by child views through the listener property.
        /// </summary>
        UpgradeGemPageEventListener listener_;
    }
}
