/*
 * Declares the life cycle shared by every top bar and a manager that switches a set of bars on and
 * off by flag. TopBarUIManager keeps the full configured list and a list of the currently active
 * bars. ShowTopBarUI rebuilds that active list from a flags value and hands every selected bar the
 * same listener. MoveFrame ticks only the active bars.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public abstract class TopBarUI : MonoObject
    {
        /// <summary>
        /// Each bar reports its own flag. The manager compares it against requested flags with
        /// HasFlags, both to select and to look up bars.
        /// </summary>
        public abstract TopBarFlags Type { get; }

        public abstract void Init();
        public abstract void UnInit();

        public abstract void Active(TopbarEventListener listener);
        public abstract void Deactive();

        public abstract void MoveFrame();

        public abstract void Refresh();
    }

    public class TopBarUIManager : MonoBehaviour
    {
        static public TopBarUIManager instance;

        [SerializeField] protected bool auto_setting_ = false;
        [SerializeField] private List<TopBarUI> page_ui_list_ = null;

        /// <summary>
        /// This holds the bars selected by the last ShowTopBarUI, in the order they appear in
        /// page_ui_list_. It is empty until ShowTopBarUI is first called.
        /// </summary>
        private List<TopBarUI> curr_actived_ui_list_ = new List<TopBarUI>();
        
        public void Init()
        {
            foreach(var v in page_ui_list_)
            {
                v.Init();
            }
        }

        public void UnInit()
        {
            foreach (var v in page_ui_list_)
            {
                v.UnInit();
            }
        }

        public void MoveFrame()
        {
            foreach(var v in curr_actived_ui_list_)
            {
                v.MoveFrame();
            }
        }

        public int GetCountOfActivedUI()
        {
            return curr_actived_ui_list_.Count;
        }

        public TopBarUI GetActivedTopBarUIByIndex(int index)
        {
            // Any index at or beyond the active count returns null instead of throwing.
            if (index < curr_actived_ui_list_.Count)
            {
                return curr_actived_ui_list_[index];
            }

            return null;
        }

        public TopBarUI GetTopBarUIByType(TopBarFlags flags)
        {
            foreach(var v in page_ui_list_)
            {
                // The scan follows the configured order and stops at the first match. If several
                // bars match the flags, only the earliest listed is returned.
                if (flags.HasFlags(v.Type))
                {
                    return v;
                }
            }

            return null;
        }

        public T GetTopBarUIByType<T>(TopBarFlags flags) where T : class
        {
            // The cast uses "as", so it gives null both when no bar matches and when the match is
            // not a T.
            return GetTopBarUIByType(flags) as T;
        }

        public void ShowTopBarUI(TopBarFlags flags, TopbarEventListener listener)
        {
            // Every bar from the previous call is deactivated before the new set is activated. A
            // bar that is in both sets therefore goes through Deactive and then Active again and
            // receives the new listener.
            foreach(var v in curr_actived_ui_list_)
            {
                v.Deactive();
            }
            curr_actived_ui_list_.Clear();

            foreach(var v in page_ui_list_)
            {
                if (flags.HasFlags(v.Type))
                {
                    curr_actived_ui_list_.Add(v);
                }
            }

            // Each selected bar casts this one listener to its own listener type, so the object
            // passed must implement the interface of every bar it should reach.
            foreach(var v in curr_actived_ui_list_)
            {
                v.Active(listener);
            }
        }

        void Awake()
        {
            instance = this;
        }
    }
}
