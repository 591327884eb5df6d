/*
 * Switches between full-screen pages, showing one at a time. Init builds a type-to-page map from
 * the inspector list and initialises every page. ShowPage deactivates the current page, records it
 * as the previous page, and activates the page found for the requested type with a listener.
 * MoveFrame forwards the per-frame tick only to the current page. UnInit tears every page down and
 * empties the map, so Init must run again before any lookups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Utility;

namespace Common.UI
{
    /// <summary>
    /// TYPE is meant to be an enum; the constraints allow only value types that convert and
    /// compare, and each page reports which value it answers to.
    /// </summary>
    public abstract class PageUI<TYPE> : MonoObject where TYPE : struct, IConvertible, IComparable, IFormattable
    {
        public abstract TYPE Type { get; }

        public abstract void Init();
        public abstract void UnInit();
        public abstract void Active(PageEventListener listener);
        public abstract void Deactive();
        public abstract void MoveFrame();
        public abstract void Refresh();
    }

    public class PageUIManager<TYPE, PAGE_UI> : MonoBehaviour
        where TYPE : struct, IConvertible, IComparable, IFormattable
        where PAGE_UI : PageUI<TYPE>
    {
        /// <summary>
        /// Static fields belong to each closed generic type, so every TYPE and PAGE_UI pairing has
        /// its own instance, set in Awake.
        /// </summary>
        public static PageUIManager<TYPE, PAGE_UI> instance = null;

        [SerializeField]
        protected bool auto_setting_ = false;

        [SerializeField]
        protected List<PAGE_UI> temp_page_ui_list_ = null;

        protected Dictionary<TYPE, PAGE_UI> page_ui_list_ = new Dictionary<TYPE, PAGE_UI>();

        protected PAGE_UI prev_page_ui_ = null;
        protected PAGE_UI curr_page_ui_ = null;

        public PAGE_UI prevPageUI { get { return prev_page_ui_; } }
        public PAGE_UI currPageUI { get { return curr_page_ui_; } }

        public void Init()
        {
            foreach (PAGE_UI pu in temp_page_ui_list_)
            {
                // Dictionary.Add throws if two pages report the same Type.
                page_ui_list_.Add(pu.Type, pu);
            }

            foreach (KeyValuePair<TYPE, PAGE_UI> it in page_ui_list_)
            {
                PAGE_UI page_ui = it.Value;
                page_ui.Init();
            }
        }

        public void UnInit()
        {
            foreach (KeyValuePair<TYPE, PAGE_UI> it in page_ui_list_)
            {
                PAGE_UI page_ui = it.Value;
                page_ui.UnInit();
            }

            page_ui_list_.Clear();
        }

        public void MoveFrame()
        {
            if (null != curr_page_ui_)
            {
                curr_page_ui_.MoveFrame();
            }
        }

        public int GetCountOfPageUI()
        {
            return page_ui_list_.Count;
        }

        public PAGE_UI GetPageUIByType(TYPE page_type)
        {
            PAGE_UI page_ui = null;

            if (page_ui_list_.TryGetValue(page_type, out page_ui))
            {
                return page_ui;
            }

            return null;
        }

        public T GetPageUIByType<T>(TYPE page_type) where T : class
        {
            return GetPageUIByType(page_type) as T;
        }

        public bool IsShowPageByType(TYPE page_type)
        {
            // CompareTo is used because a generic TYPE cannot be compared with ==.
            if (null != curr_page_ui_ && 0 == page_type.CompareTo(curr_page_ui_.Type))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// An unknown type leaves no page current and returns null, but the old page is still
        /// deactivated. Showing the page that is already current deactivates and then reactivates
        /// it, and prev becomes the same page.
        /// </summary>
        public PAGE_UI ShowPage(TYPE page_type, PageEventListener listener)
        {
            if (null != curr_page_ui_)
            {
                curr_page_ui_.Deactive();
            }

            prev_page_ui_ = curr_page_ui_;
            curr_page_ui_ = GetPageUIByType(page_type);

            if (null != curr_page_ui_)
            {
                curr_page_ui_.Active(listener);
            }

            return curr_page_ui_;
        }

        /// <summary>
        /// Returns null both when no page exists and when the page is not a T.
        /// </summary>
        public T ShowPage<T>(TYPE page_type, PageEventListener listener) where T : class
        {
            return ShowPage(page_type, listener) as T;
        }

        public void HidePage()
        {
            if (null != curr_page_ui_)
            {
                curr_page_ui_.Deactive();
            }

            prev_page_ui_ = curr_page_ui_;
            curr_page_ui_ = null;
        }

        public void RefreshPage(TYPE page_type)
        {
            PAGE_UI page_ui = GetPageUIByType(page_type);

            if (null != page_ui)
            {
                page_ui.Refresh();
            }
        }

        void Awake()
        {
            instance = this;
        }
    }
}
