/*
 * Sub-menu entry that opens the game-option popup on click. Its badge uses the base IsNotify,
 * which returns false, and its Refresh only updates the group badge through the base.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class Lobby_SubMenuGroupItemOptionUI : Lobby_SubMenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Option"; }
		}

		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
			base.Init();

			notification_obj_.SetActive( IsNotify() );
		}

		public override void UnInit()
		{
			base.UnInit();
		}

		public override void Refresh()
		{
			base.Refresh();
		}

		public override void MoveFrame()
		{
			base.MoveFrame();
		}

		public override bool IsNotify()
		{
			return base.IsNotify();
		}

		public override void OnMenuClick()
		{
			// No handler is attached to the opened popup, so this entry does not refresh when it
			// closes.
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI(
				PopupUIType.GameOption, Utility.Params.empty
			);
		}
	}
}
