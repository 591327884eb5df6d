/*
 * Lobby main-menu entry for the Quest screen. The badge shows while IsNotify is true on Init or
 * Refresh, and a click switches the out-game state to Quest.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_MainMenuGroupItemQuestUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Quest"; }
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
		/// Only always-unlocked quests with something gainable count toward the badge.
		/// </summary>
		public override bool IsNotify()
		{
			return Common.AccountInfo<Common.QuestInfoManager>.instance.HasGainableOfAlwaysUnlockQuest();
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.Quest );
		}
	}
}
