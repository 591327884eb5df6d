/*
 * Builds the server-connect page: a status label, a guest-login panel and a tap-to-start object.
 * Active resets all three and stores the listener, and Deactive drops it again. The click handlers
 * forward to the listener only while it is set. The state that owns the page drives the visible
 * parts through SetStateMessage, ShowTouchObject and ShowLoginUI.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace ServerConnect.UI
{
    public class ServerConnectPageUI : PageUI
    {
        [SerializeField] private UILabel server_state_label_ = null;

        [SerializeField] private GameObject touch_obj_ = null;
        [SerializeField] private GameObject login_obj_ = null;
        [SerializeField] private UIInput guest_id_input_ = null;

        private ServerConnectPageEventListener listener_ = null;
        public ServerConnectPageEventListener listener
        {
            get { return listener_; }
        }

        public override PageUIType Type
        {
            get { return PageUIType.ServerConnect; }
        }

        public override void Init()
        {
            
        }

        public override void UnInit()
        {

        }

        public override void Active(PageEventListener listener)
        {
            SetActive(true);

            // A listener of any other type leaves this null, and the click handlers then do
            // nothing.
            listener_ = listener as ServerConnectPageEventListener;

            // Each activation starts with the login panel and the touch object hidden and an empty
            // status text, so nothing from an earlier visit remains.
            ShowLoginUI(false);

            ShowTouchObject(false);

            SetStateMessage(string.Empty);
        }

        public override void Deactive()
        {
            // The listener is cleared so that a click arriving after deactivation is ignored by
            // the null checks.
            listener_ = null;

            SetActive(false);
        }

        public override void MoveFrame()
        {

        }

        public override void Refresh()
        {

        }

        public void OnLoginClick()
        {
            if(null != listener)
                listener.OnLogin(guest_id_input_.value);
        }

        public void OnTouchScreenClick()
        {
            if (null != listener)
                listener.OnTouchScreen();
        }

        public void SetStateMessage(string message)
        {
            server_state_label_.text = message;
        }

        public void ShowTouchObject(bool show)
        {
            touch_obj_.SetActive(show);
        }

        public void ShowLoginUI(bool show)
        {
            login_obj_.SetActive(show);

            if (show)
            {
                // Filling in the stored guest id only when showing the panel keeps whatever the
                // player typed while the panel was open.
                guest_id_input_.value = AccountInfoManager.instance.guestID;
            }
        }
    }
}
