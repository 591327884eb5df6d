/*
 * Serial-ad group that adds nothing of its own; each lifecycle override passes straight to the
 * Lobby_MenuGroupUI base.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class Lobby_SerialADGroupUI : Lobby_MenuGroupUI
	{
		public override void Init()
		{
			base.Init();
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
	}
}
