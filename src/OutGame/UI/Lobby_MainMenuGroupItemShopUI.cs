/*
 * Lobby main-menu entry for the Shop screen. The badge is set from IsNotify on Init and Refresh,
 * and a click switches the out-game state to Shop.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_MainMenuGroupItemShopUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Shop"; }
		}

		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
			notification_obj_.SetActive( IsNotify() );
		}

		public override void UnInit()
		{
		}

		public override void Refresh()
		{
			notification_obj_.SetActive( IsNotify() );
		}

		public override void MoveFrame()
		{
		}

		/// <summary>
		/// Badge follows the shop manager's HasGainable result.
		/// </summary>
		public override bool IsNotify()
		{
			return Common.AccountInfo<Common.ShopInfoManager>.instance.HasGainable();
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.Shop );
		}
	}
}
