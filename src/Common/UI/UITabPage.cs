/*
 * Base for one tab's page. OnChangeTab reads UIToggle.current, so it only works when called from a
 * toggle's change callback. A checked toggle calls ShowPage and an unchecked one calls HidePage.
 * Every hook is empty until a subclass overrides it.
 */
using UnityEngine;

namespace Common.UI
{
	public class UITabPage : Utility.MonoObject {
        public void OnChangeTab()
        {
			bool isToggle = UIToggle.current.value;

            if (isToggle)
            {
                ShowPage();
            }
            else
            {
                HidePage();
            }
        }

		public virtual void Init(){}
		public virtual void UnInit(){}
		public virtual void ShowPage(){}
		public virtual void HidePage(){}
		public virtual void OnUpdate(){}
		public virtual void OnRefreshInfo(){}
	}
}
