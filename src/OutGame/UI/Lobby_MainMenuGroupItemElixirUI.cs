/*
 * Lobby main-menu entry for the Elixir screen. The badge is set from IsNotify on Init and Refresh,
 * and a click switches the out-game state machine to Elixir.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_MainMenuGroupItemElixirUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Elixir"; }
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
		/// Checks the elixir slot of the avatar selected at call time by its uniqueID, so the badge
		/// follows whichever avatar is selected when Refresh runs.
		/// </summary>
		public override bool IsNotify()
		{
			return Common.AccountInfo<Common.ElixirInfoManager>.instance.IsElixirSlotSmeltableAll(
				Common.AccountInfo<Common.AvatarInfoManager>.instance.selectedAvatarInfo.elixirSlot.uniqueID
			);
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.Elixir );
		}
	}
}
