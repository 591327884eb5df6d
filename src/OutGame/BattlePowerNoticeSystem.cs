/*
 * Holds a pending before/after battle power pair and shows it through BattlePowerNoticeUI, with -1
 * in both fields meaning nothing is pending. Once ShowUI has run, data passed to SetNoticeData
 * updates the visible notice at once, and the UI's hide event clears the pair and the showing
 * flag.
 */
using UnityEngine;
using Common;
using Common.UI;

namespace OutGame
{
	public class BattlePowerNoticeSystem : NoticeSystem 
	{
		#region variables

		private bool is_showing_ = false;

		private double prev_battle_power_ = -1;
		private double curr_battle_power_ = -1;

		#endregion

		public bool isShowing { get { return is_showing_; } }
		/// <summary>
		/// Empty only when both values are negative, so a pair such as -1 and 500 still counts as
		/// data.
		/// </summary>
		public bool isEmpty { get { return (0 > prev_battle_power_ && 0 > curr_battle_power_); } }

		public void SetNoticeData( double prev_battle_power, double curr_battle_power )
		{
			this.prev_battle_power_ = prev_battle_power;
			this.curr_battle_power_ = curr_battle_power;

			if( this.is_showing_ )
				BattlePowerNoticeUI.instance.Show( this.prev_battle_power_, this.curr_battle_power_ );
		}

		public void ShowUI()
		{
			this.is_showing_ = true;

			BattlePowerNoticeUI.instance.onHide += this.OnHideReceive;
			BattlePowerNoticeUI.instance.Show( this.prev_battle_power_, this.curr_battle_power_ );
		}

		private void OnHideReceive()
		{
			prev_battle_power_ = -1;
			curr_battle_power_ = -1;

			is_showing_ = false;
		}
	}
}
