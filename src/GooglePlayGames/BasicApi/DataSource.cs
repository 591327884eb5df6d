namespace GooglePlayGames.BasicApi
{
	// DataSource: 데이터 소스 열거형
	public enum DataSource
	{
		// ReadCacheOrNetwork: 캐시 또는 네트워크 읽기
		ReadCacheOrNetwork,
		// ReadNetworkOnly: 네트워크만 읽기
		ReadNetworkOnly
	}
}
