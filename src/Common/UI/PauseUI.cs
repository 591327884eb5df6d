using System;
using UnityEngine;
using HutongGames.PlayMaker;
using Utility;

namespace Common.UI
{
    /// <summary>
    /// Pause menu of the battle, driven by a PlayMaker FSM like MessageBoxUI. Each button closes
    /// the menu and then runs its handler: go to the inventory, go to the main view, or go on with
    /// the game. The handlers are assigned by whoever shows the menu.
    /// </summary>
    public class PauseUI : MonoObject
    {
        public static PauseUI instance = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        [SerializeField]
        private GameObject root_object_ = null;

        public Action onInventory { get; set; }
        public Action onMainView { get; set; }
        public Action onTryGame { get; set; }

        public bool IsShow { get { return root_object_.activeSelf; } }

        public void Show()
        {
            fsm_.SendEvent("OPEN_SEQ");
        }

        public void Hide()
        {
            fsm_.SendEvent("CLOSE_SEQ");
        }

        public void OnInventoryClick()
        {
            Hide();

            if (null != onInventory)
            {
                onInventory();
            }
        }

        public void OnMainViewClick()
        {
            Hide();

            if (null != onMainView)
            {
                onMainView();
            }
        }

        public void OnTryGameClick()
        {
            Hide();

            if (null != onTryGame)
            {
                onTryGame();
            }
        }

        void OnDestroy()
        {
            instance = null;
        }

        void Awake()
        {
            instance = this;

            // The name must match the FSM variable that the open and close sequences act on.
            FsmGameObject open_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            open_object.Value = root_object_;
        }
    }
}
