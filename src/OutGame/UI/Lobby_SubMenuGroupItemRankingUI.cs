/*
 * Sub-menu entry for ranking. A click switches the out-game state machine to Ranking, and its
 * badge comes from the base IsNotify.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_SubMenuGroupItemRankingUI : Lobby_SubMenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Ranking"; }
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

		/// <summary>
		/// Base IsNotify in Lobby_SubMenuItemUI returns false, so the badge set in Init stays
		/// hidden.
		/// </summary>
		public override bool IsNotify()
		{
			return base.IsNotify();
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.Ranking );
		}
	}
}
