using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 옵션 팝업 페이지 UI.
	/// </summary>
	public abstract class GameOption_PageUI : MonoObject {
		//! 팝업 타입.
		public abstract GameOptionPopupType popupType { get; }

		//! 초기화.
		public abstract void Init();

		//! 제거.
		public abstract void UnInit();
	}

} // namespace OutGame.UI
