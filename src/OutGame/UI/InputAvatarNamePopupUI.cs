using System;
using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 아바타 닉네임 입력 팝업 UI.
	/// </summary>
	public class InputAvatarNamePopupUI : PopupUI {
		//! 팝업이 닫힐 때 호출하는 이벤트.
		public event Action onHide;

		/// <summary>
		/// FSM.
		/// </summary>
		[SerializeField] private PlayMakerFSM fsm_;
		//! 입력 폼.
		[SerializeField] private UIInput name_input_;

		//! 초기화.
		[SerializeField] private GameObject obj_;
		[SerializeField] private GameObject disable_obj_;
		//! 이름 최소 길이.
		[SerializeField] private int min_length_ = 1;
		//! 이름 최대 길이.
		[SerializeField] private int max_length_ = 12;
		
		/// <summary>
		/// 팝업 UI 타입.
		/// </summary>
		public override PopupUIType Type {
			get { return PopupUIType.InputAvatarName; }
		}

		//! 초기화.
		public override void Init() {
			{
				var status = fsm_.FsmVariables.GetFsmGameObject("root_object");
				status.Value = obj_;
			}
			{
				var status = fsm_.FsmVariables.GetFsmGameObject("disable_object");
				status.Value = disable_obj_;
			}

			obj_.SetActive(false);
		}

		//! 제거.
		public override void UnInit() {
		}

		/// <summary>
		/// 팝업이 활성화되면 불립니다.
		/// </summary>
		/// <param name="param">전달 파라미터.</param>
		public override void Active(Utility.Params param) {
			// on_hide must hold an Action or null. Any other type throws on the cast.
			onHide = (Action)param["on_hide"];

			// The placeholder is set on open and cleared on close.
			SetDefaultText(Common.StringTable.Get("KEY_COMMON_5"));

			//! 오픈 시작.
			fsm_.SendEvent("OPEN_START_SEQ");
		}

		/// <summary>
		/// 팝업이 비활성화되면 불립니다.
		/// </summary>
		public override void Deactive() {
			// Runs at most once per open, because the handler is cleared right after it is called.
			if (onHide != null) {
				onHide();
				onHide = null;
			}

			SetDefaultText(string.Empty);

			//! 클로즈 시작.
			fsm_.SendEvent("CLOSE_START_SEQ");
		}

		/// <summary>
		/// 팝업이 열린 상태로 다른 팝업 대비 후면으로 이동 시 불립니다.
		/// </summary>
		public override void MoveFrame() {
		}

		/// <summary>
		/// 팝업이 열린 상태로 다른 팝업 대비 전면으로 이동 시 불립니다.
		/// [갱신이 필요한 UI 또는 다른 동작이 있을 경우 아래 함수 오버라이딩]
		/// </summary>
		public override void Refresh() {
		}

		#region Member Function
		/// <summary>
		/// 기본 텍스트를 설정합니다.
		/// </summary>
		/// <param name="text">기본 텍스트 문자열.</param>
		private void SetDefaultText(string text) {
			name_input_.defaultText = text;
		}

		/// <summary>
		/// 유효하지 않은 이름인지 확인합니다.
		/// </summary>
		private bool IsInvalidName() {
			string user_name = name_input_.value;

			// Null or empty input is rejected before any length check.
			if (string.IsNullOrEmpty(user_name)) {
				return true;
			}

			// Leading or trailing whitespace fails, e.g. Trim shortens " abc" from 4 to 3
			// characters.
			if (user_name.Trim().Length != user_name.Length) {
				return true;
			}

			//! 길이 체크.
			return min_length_ > user_name.Length || user_name.Length > max_length_;
		}
		#endregion

		#region UI Action
		/// <summary>
		/// [X] 버튼 클릭.
		/// </summary>
		public void OnHideClick() {
			// Closing is refused until the name is valid. With the defaults the length must be 1
			// to 12 inclusive, so 13 characters fail.
			if (IsInvalidName()) {
				Common.UI.ToastPopupUI.instance.Show(Common.StringTable.Get("KEY_COMMON_10"));
				SetDefaultText(Common.StringTable.Get("KEY_COMMON_5"));
				return;
			}

			// The name is stored before the close request, so anything run while closing sees it.
			Utility.MonoSingleton<Common.AccountInfoManager>.instance.userName = name_input_.value;
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.InputAvatarName);
		}
		#endregion

	}

} // namespace OutGame.UI
