namespace GooglePlayGames.BasicApi
{
	// Gravity: 팝업 위치 열거형 (Android)
	public enum Gravity
	{
		// TOP: 상단
		TOP = 48,
		// BOTTOM: 하단
		BOTTOM = 80,
		// LEFT: 왼쪽
		LEFT = 3,
		// RIGHT: 오른쪽
		RIGHT = 5,
		// CENTER_HORIZONTAL: 수평 중앙
		CENTER_HORIZONTAL = 1
	}
}
