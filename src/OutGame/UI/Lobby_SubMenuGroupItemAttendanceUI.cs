/*
 * Sub-menu entry for attendance rewards. The badge shows while the attendance manager reports
 * something gainable, and a click opens the attendance popup instead of changing the state
 * machine.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
	public class Lobby_SubMenuGroupItemAttendanceUI : Lobby_SubMenuItemUI
	{
		[SerializeField] LobbyPageUI owner_ = null;
		[SerializeField] GameObject notification_obj_ = null;

		public override string menuName
		{
			get { return "Attendance"; }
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
			// base.Refresh recomputes the parent group's combined badge through group_ui_ before
			// this entry's own badge is set.
			base.Refresh();

			notification_obj_.SetActive( IsNotify() );
		}

		public override void MoveFrame()
		{
			base.MoveFrame();
		}

		public override bool IsNotify()
		{
			return AccountInfo<AttendanceInfoManager>.instance.HasGainable();
		}

		public override void OnMenuClick()
		{
			AttendancePopupUI popup_ui = PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI<AttendancePopupUI>(
				PopupUIType.Attendance, Params.empty
			);
			// When a reward is claimed in the popup, Refresh runs again, updating this badge and
			// the group badge.
			popup_ui.onGainReward += Refresh;
		}
	}
}
