/*
 * Base for sub-menu entries, with an empty menu name, no badge and no click action. Refresh
 * recomputes the parent group's badge, so subclasses that call base.Refresh keep the group in
 * step.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class Lobby_SubMenuItemUI : Lobby_MenuItemUI
	{
		[SerializeField] Lobby_SubMenuGroupUI group_ui_ = null;

		public override string menuName
		{
			get { return string.Empty; }
		}

		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
		}

		public override void UnInit()
		{
		}

		public override void Refresh()
		{
			group_ui_.RefreshNotify();
		}

		public override void MoveFrame()
		{
		}

		public override bool IsNotify()
		{
			return false;
		}

		public override void OnMenuClick()
		{
		}
	}
}
