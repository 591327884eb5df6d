/*
 * Drives the player's status panel. Init picks up the focused actor, sets the selected dungeon's
 * icon and fixes the display name, and MoveFrame then pushes the actor's HP, MP and level into the
 * child bar and level widgets every frame. The name is read only in Init, so a new name shows only
 * after Refresh, which runs UnInit and then Init. Once UnInit clears the actor, MoveFrame leaves
 * the widgets at their last values.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
	public class Game_PlayerActorInfoUI : Utility.MonoObject 
	{
		//-----------------------------------------------------------
		// Component
		//-----------------------------------------------------------
		[UnityEngine.SerializeField]
		private Game_HpBarUI					hp_bar_ui_		 = null;
		[UnityEngine.SerializeField]
		private Game_MpBarUI					mp_bar_ui_		 = null;
		[UnityEngine.SerializeField]
		private Game_LevelUI					level_ui_		 = null;

		[UnityEngine.SerializeField]
		private UITexture						dungeon_icon_texture_ = null;

		//-----------------------------------------------------------
		private PlayerActor						actor_		= null;
		private string							name_ = string.Empty;

		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
			actor_ = ActorManager.instance.focusActor;

			DungeonInfo dungeon_info = Common.AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
			if (null != dungeon_info)
			{
				dungeon_icon_texture_.mainTexture = dungeon_info.dungeonTableData.iconTexture;
			}

			// Tutorial mode shows the actor's own name; otherwise the account's user name is
			// shown.
			if (InGameRule.instance.isTutorialMode)
			{
				name_ = actor_.name;
			}
			else
			{
				name_ = AccountInfoManager.instance.userName;
			}
		}

		public void UnInit()
		{
			actor_ = null;
		}

		public void MoveFrame()
		{
			if (null != actor_)
			{
				hp_bar_ui_.SetHp(actor_.ability.hp, actor_.ability.maxHp);
				mp_bar_ui_.SetMp(actor_.ability.mp, actor_.ability.maxMp);
				level_ui_.SetLevel(actor_.level, name_);
			}
		}

		public void Refresh()
		{
			UnInit();
			Init();
		}


	}
}
