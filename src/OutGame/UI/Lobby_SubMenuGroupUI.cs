/*
 * Collapsible sub-menu group. Init starts with the item grid hidden, and the group badge follows
 * the base HasNotify result on Init, on Refresh, and whenever an item calls RefreshNotify.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class Lobby_SubMenuGroupUI : Lobby_MenuGroupUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] UIGrid grid_ = null;
		[SerializeField] GameObject notification_obj_ = null;
		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
			base.Init();

			grid_.gameObject.SetActive( false );

			this.RefreshNotify();
		}

		public override void UnInit()
		{
			base.UnInit();
		}

		public override void Refresh()
		{
			base.Refresh();

			this.RefreshNotify();
		}

		public override void MoveFrame()
		{
			base.MoveFrame();
		}

		public void RefreshNotify()
		{
			notification_obj_.SetActive( this.HasNotify() );
		}

		/// <summary>
		/// Toggles the list; the grid is repositioned only when it becomes visible, so the items
		/// are laid out when they appear.
		/// </summary>
		public void OnActiveListClick()
		{
			grid_.gameObject.SetActive( !grid_.gameObject.activeSelf );
			if ( !grid_.gameObject.activeSelf ) {
				return;
			}
			grid_.Reposition();
		}
	}
}
