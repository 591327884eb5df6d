/*
 * Shows the elixir limit-break level-up popup. Active reads the previous and current levels from
 * its params and passes both to the level labels and the ability comparison list. It then points
 * the FSM's page object at this popup and starts the open sequence.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace OutGame.UI
{
	public class ElixirLimitbreakLevelUpPopupUI : PopupUI
	{
		[SerializeField]
		private PlayMakerFSM fsm_ = null;

		[SerializeField]
		private ElixirLimitbreakLevelUp_LevelUI level_ui_ = null;

		[SerializeField]
		private ElixirLimitbreakLevelUp_AbilityListUI ability_list_ui_ = null;

		[SerializeField]
		private GameObject obj_ = null;

		[SerializeField]
		private GameObject disable_obj_ = null;


		public override PopupUIType Type { 
			get {
				return PopupUIType.ElixirLimitbreakLevelUp;
			}
		}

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
			// Unboxing casts, so each param must be stored as an int or the cast throws.
			int prev_level = (int)param ["prev_level"];
			int curr_level = (int)param ["curr_level"];

			level_ui_.SetLevel( prev_level, curr_level );
			ability_list_ui_.SetLevel (prev_level, curr_level);

			// Set on every Active rather than in Init, binding this popup's own game object for
			// the FSM sequence.
			FsmGameObject page_obj = fsm_.FsmVariables.GetFsmGameObject ("page_object");
			page_obj.Value = gameObject;

			fsm_.SendEvent ("OPEN_START_SEQ");
		}

		public override void Deactive()
		{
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
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI (PopupUIType.ElixirLimitbreakLevelUp);
		}
	}
}
