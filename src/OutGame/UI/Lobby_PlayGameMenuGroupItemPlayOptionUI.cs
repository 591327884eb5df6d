/*
 * Play-game entry that leaves Init, UnInit, Refresh and MoveFrame empty and, on click, switches
 * the out-game state machine to SelectPlayOption.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_PlayGameMenuGroupItemPlayOptionUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "PlayOption"; }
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
		}

		public override void MoveFrame()
		{
		}

		/// <summary>
		/// Badge never requested; notification_obj_ is not touched here.
		/// </summary>
		public override bool IsNotify()
		{
			return false;
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.SelectPlayOption );
		}
	}
}
