using UnityEngine;

namespace CI
{
	/// <summary>
	/// Drives the CI scene the way ServerConnectManager drives its own: sets up the UI and the FSM,
	/// asks for Ready, and then moves both every frame.
	/// </summary>
	public class CIManager : MonoBehaviour
	{
		public void Start()
		{
			// The UI is initialised first, because PlayState shows its page on entry.
			CIUI.instance.Init();

			CIFSM.instance.Init();

			// Deferred: Ready is entered on the first MoveFrame.
			CIFSM.instance.SetNextState(CIFSMType.Ready);
		}

		public void Update()
		{
			CIFSM.instance.MoveFrame();

			CIUI.instance.MoveFrame();
		}

		public void OnDestroy()
		{
			CIFSM.instance.UnInit();

			CIUI.instance.UnInit();
		}
	}
}
