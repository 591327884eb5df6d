#if UNITY_ANDROID

namespace GooglePlayGames
{
	using System;

	// TokenClient: 토큰 클라이언트 인터페이스
	internal interface TokenClient
	{
		// GetEmail: 이메일 획득
		string GetEmail();

		// GetAuthCode: 인증 코드 획득
		string GetAuthCode();

		// GetIdToken: ID 토큰 획득
		string GetIdToken();

		// GetAnotherServerAuthCode: 다른 서버 인증 코드 획득
		void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);

		// Signout: 로그아웃
		void Signout();

		// SetRequestAuthCode: 인증 코드 설정
		void SetRequestAuthCode(bool flag, bool forceRefresh);

		// SetRequestEmail: 이메일 설정
		void SetRequestEmail(bool flag);

		// SetRequestIdToken: ID 토큰 설정
		void SetRequestIdToken(bool flag);

		// SetWebClientId: 웹 클라이언트 ID 설정
		void SetWebClientId(string webClientId);

		// SetAccountName: 계정 이름 설정
		void SetAccountName(string accountName);

		// AddOauthScopes: OAuth 스코프 추가
		void AddOauthScopes(string[] scopes);

		// SetHidePopups: 팝업 숨기기 설정
		void SetHidePopups(bool flag);

		// NeedsToRun: 실행 요구사항 확인
		bool NeedsToRun();

		// FetchTokens: 토큰 획득
		void FetchTokens(Action<int> callback);
	}
}

#endif // UNITY_ANDROID
