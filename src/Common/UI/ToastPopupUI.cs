/*
 * Shows a short message by setting the label text and sending "OPEN_SEQ" to a PlayMaker FSM. Awake
 * publishes the instance and gives the FSM its root object. Nothing here closes the toast.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Common.UI
{
    public class ToastPopupUI : Utility.MonoObject
    {
        public static ToastPopupUI instance = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        [SerializeField]
        private GameObject root_object_ = null;

        [SerializeField]
        private UILabel message_label_ = null;

        public void Show(string message)
        {
            message_label_.text = message;

            fsm_.SendEvent("OPEN_SEQ");
        }

        void Awake()
        {
            instance = this;

            FsmGameObject open_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            open_object.Value = root_object_;
        }
    }
}
