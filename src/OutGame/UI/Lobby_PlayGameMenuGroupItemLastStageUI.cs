/*
 * Play-game entry that shows the account's selected normal dungeon and stage, and starts that
 * stage on click. Init reads both from the dungeon manager. It then fills the two labels and the
 * icon, and enables the button only when the dungeon is unlocked at the selected avatar's level.
 * UnInit clears the cached pair.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class Lobby_PlayGameMenuGroupItemLastStageUI : Lobby_MenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] UIButton button_ = null;
		[SerializeField] UITexture icon_texture_ = null;
		[SerializeField] UILabel stage_name_label_ = null;
		[SerializeField] UILabel dungeon_name_label_ = null;
		[SerializeField] GameObject notification_obj_ = null;
		/// <summary>
		/// Cached by Init and read by OnMenuClick, so a click needs Init to have run since the last
		/// UnInit.
		/// </summary>
		Common.NormalDungeonInfo last_dungeon_ = null;
		Common.StageInfo last_stage_ = null;

		public override string menuName
		{
			get { return "LastStage"; }
		}

		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
			Common.NormalDungeonInfoGroup dungeon_info_group = Common.AccountInfo<Common.DungeonInfoManager>.instance.normalDungeonInfoGroup;
			// The as cast yields null if the selected dungeon is not a NormalDungeonInfo.
			last_dungeon_ = dungeon_info_group.selectedDungeonInfo as Common.NormalDungeonInfo;
			last_stage_ = last_dungeon_.selectedStageInfo;

			// Visual state and isEnabled are set together so the look and the clickability agree.
			if ( last_dungeon_.IsUnlock( Common.AccountInfo<Common.AvatarInfoManager>.instance.selectedAvatarInfo.level ) ) {
				button_.SetState( UIButtonColor.State.Normal, true );
				button_.isEnabled = true;
			} else {
				button_.SetState( UIButtonColor.State.Disabled, true );
				button_.isEnabled = false;
			}

			stage_name_label_.text = last_stage_.name;
			dungeon_name_label_.text = last_dungeon_.name;
			icon_texture_.mainTexture = last_dungeon_.dungeonTableData.iconTexture;
		}

		public override void UnInit()
		{
			last_dungeon_ = null;
			last_stage_ = null;
		}

		public override void Refresh()
		{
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
			owner_.listener.OnPlayGame( last_dungeon_.dungeonID, last_stage_.stageID );
		}
	}
}
