/*
 * Sub-menu entry for mail. The badge shows while the mail manager holds any mail, and a click
 * switches the out-game state machine to Mail.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_SubMenuGroupItemMailUI : Lobby_SubMenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Mail"; }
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

			notification_obj_.SetActive( IsNotify() );
		}

		public override void MoveFrame()
		{
			base.MoveFrame();
		}

		/// <summary>
		/// Any mail at all lights the badge, whatever its type.
		/// </summary>
		public override bool IsNotify()
		{
			return Common.AccountInfo<Common.MailInfoManager>.instance.HasMailInfo();
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.Mail );
		}
	}
}
