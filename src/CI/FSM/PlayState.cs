/*
 * On entry it shows the CI page with itself as the listener, then after time_ seconds (3 by
 * default) switches the main scene to ServerConnect.
 */
using UnityEngine;

namespace CI.FSM
{
	public class PlayState : Utility.State<PlayState>, Common.UI.PageEventListener
	{
		[SerializeField]
		float time_ = 3.0f;

		public override int Type { get { return (int)CIFSMType.Play; } }

		public override void StateActive()
		{

		}

		public override void StateEnter()
		{
			Common.UI.PageUIManager<PageUIType, PageUI>.instance.ShowPage(PageUIType.CI, this);

			// Invoke finds the method by its name string, so renaming MoveToNextScene silently
			// stops the scene change.
			Invoke("MoveToNextScene", time_);
		}

		public override void StateLeave()
		{

		}

		public override void StateMoveFrame()
		{

		}

		void MoveToNextScene()
		{
			Utility.MonoSingleton<Utility.SceneManager>.instance.ChangeMainScene("ServerConnect", false);
		}
	}
}
