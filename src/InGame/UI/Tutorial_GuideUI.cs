using UnityEngine;

namespace InGame.UI
{
	// 튜토리얼 가이드 UI 클래스
	public class Tutorial_GuideUI : Utility.MonoObject
	{
		// FSM 컨트롤러
		[SerializeField]
		private PlayMakerFSM fsm_ = null;

		// 튜토리얼 건너뛰기 버튼 클릭 이벤트 함수
		public void OnSkipGuideSeqClick()
		{
			// This only sends the event. The FSM sequence decides what follows.
			fsm_.SendEvent("OPEN_END_SEQ");
		}
	}
}
