/*
 * Drives the attendance popup. On activation it subscribes to the attendance manager's
 * onAttendance event, shows the gain-reward button only while the manager reports something
 * gainable, initializes the list, and starts the FSM open sequence, and deactivation undoes each
 * step. Attendance updates and Refresh both re-evaluate the button and refresh the list. Claiming
 * rewards opens the reward result popup with the manager's reward list and fires onGainReward
 * once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace OutGame.UI
{
	public class AttendancePopupUI : PopupUI
	{
		[SerializeField]
		private GameObject root_object_ = null;

		[SerializeField]
		private GameObject disable_obj_ = null;

		[SerializeField]
		private PlayMakerFSM fsm_ = null;

		[SerializeField]
		private Attendance_ListUI list_ui_ = null;

		[SerializeField]
		private GameObject gain_reward_button_obj_ = null;

		public event OnGainReward onGainReward = null;

		public override PopupUIType Type { 
			get {
				return PopupUIType.Attendance;
			}
		}

		/// <summary>
		/// Hands the root and disable objects to the FSM variables so its open and close sequences
		/// act on them, then hides the root until Active runs.
		/// </summary>
		public override void Init()
		{
			FsmGameObject root_obj = fsm_.FsmVariables.GetFsmGameObject ("root_object");
			root_obj.Value = root_object_;

			FsmGameObject disable_obj = fsm_.FsmVariables.GetFsmGameObject ("disable_object");
			disable_obj.Value = disable_obj_;

			root_object_.SetActive (false);
		}

		public override void UnInit()
		{
		}

		public override void Active(Utility.Params param)
		{
			// Paired with the removal in Deactive so that repeated opens do not stack handlers.
			Common.AccountInfo<Common.AttendanceInfoManager>.instance.onAttendance += OnAttendanceReceive;

			RefreshGainRewardButton ();

			list_ui_.Init ();

			fsm_.SendEvent ("OPEN_START_SEQ");
		}

		public override void Deactive()
		{
			Common.AccountInfo<Common.AttendanceInfoManager>.instance.onAttendance -= OnAttendanceReceive;

			list_ui_.UnInit ();
			// Listeners are dropped on close, so callers must subscribe again after each open.
			onGainReward = null;

			fsm_.SendEvent ("CLOSE_START_SEQ");
		}

		public override void MoveFrame()
		{
			list_ui_.MoveFrame ();
		}

		public override void Refresh()
		{
			RefreshGainRewardButton ();
			list_ui_.Refresh ();
		}

		private void RefreshGainRewardButton()
		{
			gain_reward_button_obj_.SetActive (Common.AccountInfo<Common.AttendanceInfoManager>.instance.HasGainable());
		}

		private void OnAttendanceReceive()
		{
			Refresh ();
		}

		public void OnHideClick()
		{
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI (PopupUIType.Attendance);
		}

		public void OnGainRewardClick()
		{
			List<Common.RewardInfo> reward_info_list = Common.AccountInfo<Common.AttendanceInfoManager>.instance.GetAttendanceRewardList ();
			// An empty list means there is nothing to claim, so no popup opens and onGainReward
			// stays set.
			if (0 >= reward_info_list.Count) {
				return;
			}

			Refresh ();
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI (PopupUIType.RewardGainResult, new Utility.Params (
				new Utility.ParamsData ("reward_info_list", reward_info_list)
			));

			// Cleared after firing so that a second claim does not invoke the same listener again.
			if (null != onGainReward) {
				onGainReward ();
				onGainReward = null;
			}
		}

		public delegate void OnGainReward();
	}
}
