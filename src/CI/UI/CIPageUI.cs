/*
 * CI page whose Active makes it visible with SetActive(true) and whose Deactive hides it with
 * SetActive(false); the other hooks are empty.
 */
using UnityEngine;
using Common.UI;

namespace CI.UI
{
	public class CIPageUI : PageUI
	{
		[SerializeField]
		UILabel label_ = null;

		public override PageUIType Type { get { return PageUIType.CI; } }

		public override void Init()
		{

		}

		public override void UnInit()
		{

		}

		public override void Active(PageEventListener listener)
		{
			SetActive(true);
		}

		public override void Deactive()
		{
			SetActive(false);
		}

		public override void MoveFrame()
		{

		}

		public override void Refresh()
		{

		}
	}
}
