/*
 * Declares this scene's concrete page and popup types. PageUI reports CI and PopupUI reports
 * Notification, each with empty hooks. The managers are serializable specializations of the
 * generic managers, so CIUI can hold them as fields.
 */
using UnityEngine;
using Common.UI;
using System;

namespace CI
{
	[Serializable]
	public class PageUI : PageUI<PageUIType>
	{
		public override PageUIType Type { get { return PageUIType.CI; } }

		public override void Init()
		{

		}

		public override void UnInit()
		{

		}

		public override void Active(PageEventListener listener)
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

	[Serializable]
	public class PageUIManager : PageUIManager<PageUIType, PageUI>
	{
		
	}

	[Serializable]
	public class PopupUI : PopupUI<PopupUIType>
	{
		/// <summary>
		/// Every instance reports Notification, whatever it displays.
		/// </summary>
		public override PopupUIType Type { get { return PopupUIType.Notification; } }

		public override void Init()
		{

		}

		public override void UnInit()
		{

		}

		public override void Active(Utility.Params param)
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

	[Serializable]
	public class PopupUIManager : PopupUIManager<PopupUIType, PopupUI>
	{
		
	}
}
