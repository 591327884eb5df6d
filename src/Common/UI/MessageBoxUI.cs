/*
 * Runs a single modal message box whose look comes from a per-open Setting. Callers set the
 * properties first, then call Show. Show picks the content panel and button layout by enum index,
 * fills them in, remembers the caller's key and sends "OPEN_SEQ" to the PlayMaker FSM. End or a
 * button click restores the default Setting and sends "CLOSE_SEQ". The one-shot OK and Cancel
 * handlers are cleared after either button fires. Awake publishes the static instance and hands
 * the root and disable objects to the FSM, so it must run before any Show.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace Common.UI
{
    public class MessageBoxUI : MonoBehaviour
    {
        /// <summary>
        /// Holds every option for one opening of the box; the defaults give plain OK and Cancel
        /// buttons whose labels are string-table keys.
        /// </summary>
        public class Setting
        {
            public MessageBoxContentType contentType;
            public PriceType priceType = PriceType.Unknown;
            public string price = string.Empty;
            public string okText = "KEY_MESSAGEBOX_1";
            public string cancelText = "KEY_MESSAGEBOX_2";
            public PriceType okPriceType = PriceType.Unknown;
            public PriceType cancelPriceType = PriceType.Unknown;

            public Texture okIconTexture = null;
            public Texture cancelIconTexture = null;

            /// <summary>
            /// Copies values into this object instead of replacing it, so the reference held in
            /// setting_ stays the same while it returns to defaults.
            /// </summary>
            public void Copy(Setting setting)
            {
                this.contentType = setting.contentType;
                this.priceType = setting.priceType;
                this.price = setting.price;
                this.okText = setting.okText;
                this.cancelText = setting.cancelText;
                this.okPriceType = setting.okPriceType;
                this.cancelPriceType = setting.cancelPriceType;

                this.okIconTexture = setting.okIconTexture;
                this.cancelIconTexture = setting.cancelIconTexture;
            }
        }

        public delegate void OnOK();
        /// <summary>
        /// Cleared after either button fires, whichever one it was.
        /// </summary>
        public event OnOK onOKOnce;

        public delegate void OnCancel();
        public event OnCancel onCancelOnce;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy; IsValid reports whether a live box exists.
        /// </summary>
        public static MessageBoxUI instance = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        [SerializeField]
        private GameObject root_object_ = null;

        [SerializeField]
		private GameObject disable_obj_ = null;

        [SerializeField]
        private List<MessageBoxContentUI> content_ui_list_ = null;

        [SerializeField]
        private List<MessageBoxButtonUI> button_ui_list_ = null;

        /// <summary>
        /// Holds the values End copies back into setting_; nothing here changes it after
        /// construction.
        /// </summary>
        private Setting default_setting_ = new Setting();
        private Setting setting_ = new Setting();

        /// <summary>
        /// Remembers the panel chosen by the last Show so that RefreshContentPrice can write to it.
        /// </summary>
        private MessageBoxContentUI actived_content_ui_ = null;

        private MessageBoxButtonUI actived_button_ui_ = null;

        /// <summary>
        /// Holds the key from the last Show and is emptied by End, so a repeated End with the same
        /// key does nothing.
        /// </summary>
        private string key_ = string.Empty;

        /// <summary>
        /// These write straight into setting_. They therefore affect only the next Show and last
        /// until End resets them.
        /// </summary>
        public MessageBoxContentType contentType { get { return setting_.contentType; } set { setting_.contentType = value; } }
        public PriceType priceType { get { return setting_.priceType; } set { setting_.priceType = value; } }
        public string price { get { return setting_.price; } set { setting_.price = value; } }
        public string okText { get { return setting_.okText; } set { setting_.okText = value; } }
        public string cancelText { get { return setting_.cancelText; } set { setting_.cancelText = value; } }
        public PriceType okPriceType { get { return setting_.okPriceType; } set { setting_.okPriceType = value; } }
        public PriceType cancelPriceType { get { return setting_.cancelPriceType; } set { setting_.cancelPriceType = value; } }

        public static bool IsValid { get { return null != instance; } }
        /// <summary>
        /// Reads the root object's own active flag, not whether the FSM's open or close sequence
        /// has finished.
        /// </summary>
        public bool IsShow { get { return root_object_.activeSelf; } }

        /// <summary>
        /// Content must be refreshed before price, because RefreshContentPrice writes to the panel
        /// that RefreshContentUI has just chosen.
        /// </summary>
        public void Show(string message, MessageBoxType message_box_type, string key = "default")
        {
            RefreshContentUI(message);
            RefreshContentPrice();
            RefreshButtonUI(message_box_type);
            RefreshButtonOK();
            RefreshButtonCancel();

            key_ = key;

            fsm_.SendEvent("OPEN_SEQ");
        }

        /// <summary>
        /// Closes only for the key that opened the box. For example, Show(m, t, "shop") followed by
        /// End() leaves the box open, while End("shop") closes it.
        /// </summary>
        public void End(string key = "default")
        {
            if (key_ == key)
            {
                key_ = string.Empty;

                setting_.Copy(default_setting_);

                fsm_.SendEvent("CLOSE_SEQ");
            }
        }

		public void OnOKClick()
		{
			// key_ always matches here, so a click closes the box whatever key opened it. Handlers
			// are cleared before the callback runs, so handlers it adds stay for the next box.
			End (key_);

			OnOK ok = onOKOnce;
			ResetCallback ();

			if (ok != null)
				ok ();
		}

		public void OnCancelClick()
		{
			End (key_);

			OnCancel cancel = onCancelOnce;
			ResetCallback ();

			if (cancel != null) 
				cancel ();
		}

        private void ResetCallback()
        {
            onOKOnce = null;
            onCancelOnce = null;
        }

        /// <summary>
        /// The list index stands for the content type: when contentType has the value 2, only
        /// content_ui_list_[2] stays active and receives the message.
        /// </summary>
        private void RefreshContentUI(string message)
        {
            for (int i = 0; i < content_ui_list_.Count; ++i)
            {
                content_ui_list_[i].SetActive(false);

                if ((int)setting_.contentType == i)
                {
                    content_ui_list_[i].SetActive(true);

                    actived_content_ui_ = content_ui_list_[i];

                    actived_content_ui_.SetContent(message);
                }
            }
        }

        private void RefreshContentPrice()
        {
            if (null != actived_content_ui_)
            {
                actived_content_ui_.SetPrice(setting_.priceType, setting_.price);
            }
        }

        /// <summary>
        /// Same index rule as the content panels: the MessageBoxType value selects which button
        /// layout is shown.
        /// </summary>
        private void RefreshButtonUI(MessageBoxType type)
        {
            for (int i = 0; i < button_ui_list_.Count; ++i)
            {
                button_ui_list_[i].SetActive(false);

                if ((int)type == i)
                {
                    button_ui_list_[i].SetActive(true);

                    actived_button_ui_ = button_ui_list_[i];
                }
            }
        }

        /// <summary>
        /// With no price type, okText is looked up as a string-table key and shown with the icon.
        /// With a price type, okText is passed unchanged as the price value and the text and icon
        /// are blanked. For example, okPriceType set to a real type and okText "100" shows a price
        /// button for "100".
        /// </summary>
        public void RefreshButtonOK()
        {
            if (null == actived_button_ui_)
            {
                return;
            }

            if (setting_.okPriceType == PriceType.Unknown)
            {
                actived_button_ui_.SetOKButtonText( StringTable.Get(setting_.okText) );
                actived_button_ui_.SetOkButtonIcon( setting_.okIconTexture );
                actived_button_ui_.SetOkButtonPrice( PriceType.Unknown, string.Empty );
            }
            else
            {
                actived_button_ui_.SetOKButtonText( string.Empty );
                actived_button_ui_.SetOkButtonIcon( null );
                actived_button_ui_.SetOkButtonPrice( setting_.okPriceType, setting_.okText );
            }
        }

        /// <summary>
        /// Mirrors RefreshButtonOK for the cancel button, using cancelText and cancelPriceType.
        /// </summary>
        public void RefreshButtonCancel()
        {
            if (null == actived_button_ui_)
            {
                return;
            }

            if (setting_.cancelPriceType == PriceType.Unknown)
            {
                actived_button_ui_.SetCancelButtonText( StringTable.Get(setting_.cancelText) );
                actived_button_ui_.SetCancelButtonIcon( setting_.cancelIconTexture );
                actived_button_ui_.SetCancelButtonPrice( PriceType.Unknown, string.Empty );
            }
            else
            {
                actived_button_ui_.SetCancelButtonText( string.Empty );
                actived_button_ui_.SetCancelButtonIcon( null );
                actived_button_ui_.SetCancelButtonPrice( setting_.cancelPriceType, setting_.cancelText );
            }
        }

        void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// The FSM variable names "root_object" and "disable_object" must exist on the FSM, and
        /// they are filled here before any open or close event is sent.
        /// </summary>
        void Awake()
        {
            instance = this;

            FsmGameObject open_object = fsm_.FsmVariables.GetFsmGameObject("root_object");
            open_object.Value = root_object_;

			FsmGameObject disable_object = fsm_.FsmVariables.GetFsmGameObject("disable_object");
			disable_object.Value = disable_obj_;
        }
    }
}
