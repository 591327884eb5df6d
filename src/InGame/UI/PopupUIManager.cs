namespace InGame.UI
{
    // 팝업 UI 매니저 클래스
    public class PopupUIManager : Common.UI.PopupUIManager<PopupUIType, PopupUI>
    {
    }
}
