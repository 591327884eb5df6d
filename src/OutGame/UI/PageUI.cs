/*
 * Out-game page base. It binds the common generic page to PageUIType, reports Game as its type,
 * and leaves each lifecycle method empty for pages such as MailPageUI to override.
 */
using UnityEngine;
using Common.UI;


namespace OutGame.UI
{
	public class PageUI : Common.UI.PageUI<PageUIType>
	{
		[SerializeField] bool clear_slot_ui_ = false;
		[SerializeField] bool refresh_slot_ui_ = false;

		public override PageUIType Type
		{
			get { return PageUIType.Game; }
		}

		public override void Init()
		{
		}

		public override void UnInit()
		{
		}

		public override void Active( Common.UI.PageEventListener listener )
		{
		}

		public override void Deactive()
		{
		}

		public override void MoveFrame()
		{
		}

		public override void Refresh()
		{
		}
	}
}
