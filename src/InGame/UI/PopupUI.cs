namespace InGame.UI
{
    // 인게임 모드에서 팝업 UI 최상위 클래스
    public class PopupUI : Common.UI.PopupUI<PopupUIType>
    {
        #region 프로퍼티
        // 팝업 UI 타입
        public override PopupUIType Type { get { return PopupUIType.Tutorial; } }
        #endregion

        #region 함수
        // 초기화
        public override void Init()
        {
        }

        // 초기화 해제
        public override void UnInit()
        {
        }

        // 활성화
        // param 팝업 매니저에 Open할 시에 추가 인자로 전달한 매개변수
        public override void Active(Utility.Params param)
        {
        }

        // 비활성화
        public override void Deactive()
        {
        }

        // 프레임 이동부
        public override void MoveFrame()
        {
        }

        // 리프레시부
        public override void Refresh()
        {
        }
        #endregion
    }
}
