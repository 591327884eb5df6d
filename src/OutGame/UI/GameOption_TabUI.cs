using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 옵션 탭 UI.
	/// </summary>
	public class GameOption_TabUI : Utility.MonoObject {
		//! 팝업 타입.
		public GameOptionPopupType popupType {
			get { return popup_type_; }
		}

		//! 팝업 UI.
		[SerializeField] private GameOptionPopupUI owner_;
		//! UI.
		[SerializeField] private Common.UI.UIToggleObjects toggle_objects_;

		//! 팝업 타입.
		[SerializeField] private GameOptionPopupType popup_type_ = GameOptionPopupType.Unknown;

		//! 초기화.
		public void Init() {
			// Init and UnInit only switch this tab's highlight on and off.
			toggle_objects_.Set(true);
		}

		//! 제거.
		public void UnInit() {
			toggle_objects_.Set(false);
		}

		/// <summary>
		/// [선택] 버튼 클릭.
		/// </summary>
		public void OnSelectClick() {
			// Selection goes through the owner, so every tab and page is updated together.
			owner_.SelectPopupType(popup_type_);
		}
	}

} // namespace OutGame.UI
