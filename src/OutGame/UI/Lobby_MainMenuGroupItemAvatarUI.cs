/*
 * Lobby main-menu entry for the Avatar screen. Init and Refresh both show the badge object exactly
 * when IsNotify is true, and a click asks the owning page's listener to switch the out-game state
 * machine to Avatar.
 */
using UnityEngine;
using OutGame.FSM;

namespace OutGame.UI
{
	public class Lobby_MainMenuGroupItemAvatarUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Avatar"; }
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
		/// True if any of three item checks passes: smeltable items, equipable equipment or
		/// equipable gems; the || chain stops at the first true.
		/// </summary>
		public override bool IsNotify()
		{
			return (
				Common.AccountInfo<Common.ItemInfoManager>.instance.smelter.HasSmeltableInItemList() ||
				Common.AccountInfo<Common.ItemInfoManager>.instance.equiper.HasEquipmentItemEquipable() ||
				Common.AccountInfo<Common.ItemInfoManager>.instance.equiper.HasGemItemEquipable()
			);
		}

		public override void OnMenuClick()
		{
			owner_.listener.OnChangeStateByFSMType( OutGameFSMType.Avatar );
		}
	}
}
