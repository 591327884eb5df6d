/*
 * Manages popups, which can be open several at a time, keyed by an enum type. Init registers the
 * inspector list in a dictionary and initialises each popup. OpenPopupUI activates a popup and
 * appends it to the opened list. ClosePopupUI only queues the popup, and the next MoveFrame
 * deactivates it after every open popup has had its tick. ClosePopupUIAll deactivates at once
 * instead. Popups therefore remain open until MoveFrame runs, unless everything is closed at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Utility;

namespace Common.UI
{
    public abstract class PopupUI<TYPE> : MonoObject where TYPE : struct, IConvertible, IComparable, IFormattable
    {
        public abstract TYPE Type { get; }

        public abstract void Init();
        public abstract void UnInit();
        public abstract void Active(Params param);
        public abstract void Deactive();
        public abstract void MoveFrame();
        public abstract void Refresh();
    }

    public class PopupUIManager<TYPE, POPUP_UI> : MonoBehaviour
        where TYPE : struct, IConvertible, IComparable, IFormattable
        where POPUP_UI : PopupUI<TYPE>
    {
        public static PopupUIManager<TYPE, POPUP_UI> Instance = null;

        [SerializeField]
        protected bool auto_settting_ = false;

        [SerializeField]
        protected List<POPUP_UI> temp_popup_ui_list_ = null;

        protected Dictionary<TYPE, POPUP_UI> popup_ui_list_ = new Dictionary<TYPE, POPUP_UI>();

        /// <summary>
        /// Keeps popups in the order they were opened; GetOpenedPopupUIByIndex reads from this
        /// order.
        /// </summary>
        protected List<POPUP_UI> opened_popup_ui_list_ = new List<POPUP_UI>();
        /// <summary>
        /// Holds the popups waiting to close; MoveFrame empties it after it deactivates them.
        /// </summary>
        protected List<POPUP_UI> close_popup_ui_list_ = new List<POPUP_UI>();

        public void Init()
        {
            foreach (POPUP_UI pu in temp_popup_ui_list_)
            {
                popup_ui_list_.Add(pu.Type, pu);
            }

            foreach (KeyValuePair<TYPE, POPUP_UI> it in popup_ui_list_)
            {
                POPUP_UI popup_ui = it.Value;

                popup_ui.Init();
            }
        }

        public void UnInit()
        {
            foreach (KeyValuePair<TYPE, POPUP_UI> it in popup_ui_list_)
            {
                POPUP_UI popup_ui = it.Value;

                popup_ui.UnInit();
            }
        }

        public void MoveFrame()
        {
            // Iterates over a copy, so popups opened or removed by a popup's own MoveFrame do not
            // break the loop.
            foreach (POPUP_UI popup_ui in opened_popup_ui_list_.ToArray())
            {
                popup_ui.MoveFrame();
            }

            // Closing happens only after the ticks, so a popup closed during this frame still
            // received its MoveFrame.
            foreach(POPUP_UI popup_ui in close_popup_ui_list_)
            {
                popup_ui.Deactive();
                opened_popup_ui_list_.Remove(popup_ui);
            }

            close_popup_ui_list_.Clear();
        }

        public int GetCountOfPopupUI()
        {
            return popup_ui_list_.Count;
        }

        public POPUP_UI GetPopupUIByType(TYPE type)
        {
            POPUP_UI page_ui = null;

            if (popup_ui_list_.TryGetValue(type, out page_ui))
            {
                return page_ui;
            }

            return null;
        }

        public T GetPopupUIByType<T>(TYPE type) where T : class
        {
            return GetPopupUIByType(type) as T;
        }

        public int GetCountOfOpenedPopupUI()
        {
            return opened_popup_ui_list_.Count;
        }

        public POPUP_UI GetOpenedPopupUIByIndex(int index)
        {
            // An index at or past the count returns null rather than throwing.
            if (index < opened_popup_ui_list_.Count)
            {
                return opened_popup_ui_list_[index];
            }

            return null;
        }

        public POPUP_UI GetOpenedPopupUIByType(TYPE type)
        {
            return opened_popup_ui_list_.Find(delegate(POPUP_UI popup_ui) {
                return type.CompareTo(popup_ui.Type) == 0;
            });
        }

        public bool IsOpenedPopupUIByType(TYPE type)
        {
            return (null != GetOpenedPopupUIByType(type));
        }

        /// <summary>
        /// Already-open popups are not activated again, but they are still returned. A null return
        /// means the type is not registered.
        /// </summary>
        public POPUP_UI OpenPopupUI(TYPE popup_type, Params it)
        {
            POPUP_UI popup_ui = null;

            if (popup_ui_list_.TryGetValue(popup_type, out popup_ui) && opened_popup_ui_list_.Contains(popup_ui) == false)
            {
                popup_ui.Active(it);
                opened_popup_ui_list_.Add(popup_ui);
            }

            return popup_ui;
        }

        public T OpenPopupUI<T>(TYPE popup_type, Params it) where T : class
        {
            return OpenPopupUI(popup_type, it) as T;
        }

        /// <summary>
        /// Does nothing unless the popup is currently open. The actual Deactive happens in the next
        /// MoveFrame.
        /// </summary>
        public void ClosePopupUI(TYPE popup_type)
        {
            POPUP_UI popup_ui = null;

            if (popup_ui_list_.TryGetValue(popup_type, out popup_ui) && opened_popup_ui_list_.Contains(popup_ui))
            {
                close_popup_ui_list_.Add(popup_ui);
            }
        }

        /// <summary>
        /// Acts at once and bypasses the close queue used by ClosePopupUI.
        /// </summary>
        public void ClosePopupUIAll()
        {
            foreach (POPUP_UI popup_ui in opened_popup_ui_list_)
            {
                popup_ui.Deactive();
            }

            opened_popup_ui_list_.Clear();
        }

        public void RefreshPopupUI(TYPE page_type)
        {
            // Only an open popup is refreshed; a registered but closed one is ignored.
            POPUP_UI popup_ui = GetOpenedPopupUIByType(page_type);

            if (null != popup_ui)
            {
                popup_ui.Refresh();
            }
        }

        void Awake()
        {
            Instance = this;
        }
    }
}
