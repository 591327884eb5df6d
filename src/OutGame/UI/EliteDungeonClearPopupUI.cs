/*
 * Shows the elite dungeon clear result. Active reads the dungeon info and the reward list from its
 * params, sets the dungeon name, and feeds the clear-grade, clear-type and reward sub-views before
 * starting the FSM open sequence. Deactive uninitializes the same three sub-views, then starts the
 * close sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace OutGame.UI
{
	public class EliteDungeonClearPopupUI : PopupUI
	{
		[SerializeField]
		private PlayMakerFSM fsm_ = null;

		[SerializeField]
		private UILabel name_label_ = null;

		[SerializeField]
		private EliteDungeonClear_ClearInfoUI clear_info_ui_ = null;

		[SerializeField]
		private EliteDungeonClear_TypeInfoUI type_info_ui_ = null;

		[SerializeField]
		private EliteDungeonClear_RewardInfoUI reward_info_ui_ = null;

		[SerializeField]
		private GameObject obj_ = null;

		[SerializeField]
		private GameObject disable_obj_ = null;


		public override PopupUIType Type { 
			get {
				return PopupUIType.EliteDungeonClear;
			}
		}

		/// <summary>
		/// Binds the root and disable objects into the FSM variables and hides the root until the
		/// popup opens.
		/// </summary>
		public override void Init()
		{
			FsmGameObject fsm_obj = fsm_.FsmVariables.GetFsmGameObject ("root_object");
			fsm_obj.Value = obj_;

			FsmGameObject disable_obj = fsm_.FsmVariables.GetFsmGameObject ("disable_object");
			disable_obj.Value = disable_obj_;

			obj_.SetActive (false);
		}

		public override void UnInit()
		{
		}

		public override void Active(Utility.Params param)
		{
			// Both params are required casts. The reward list goes to the reward view, which
			// removes and reorders its entries in place.
			Common.EliteDungeonInfo elite_dungeon_info = (Common.EliteDungeonInfo)param ["info"];
			List<Common.RewardInfo> reward_info_list = (List<Common.RewardInfo>)param ["reward_info_list"];

			name_label_.text = elite_dungeon_info.name;
			clear_info_ui_.Init (elite_dungeon_info);
			type_info_ui_.Init (elite_dungeon_info);
			reward_info_ui_.Init (reward_info_list);

			fsm_.SendEvent ("OPEN_START_SEQ");
		}

		public override void Deactive()
		{
			// Releases sub-view state. The reward view must be cleared here because its Init
			// appends rather than replaces.
			clear_info_ui_.UnInit ();
			type_info_ui_.UnInit ();
			reward_info_ui_.UnInit ();

			fsm_.SendEvent ("CLOSE_START_SEQ");
		}

		public override void MoveFrame()
		{
		}

		public override void Refresh()
		{
		}
			
		public void OnHideClick()
		{
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI (PopupUIType.EliteDungeonClear);
		}
	}
}
