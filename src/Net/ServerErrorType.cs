namespace Net
{
	/// <summary>
	/// Error codes in the servers' acks. None is 0 (a caller compares errorType with 0), and the
	/// number of a value is shown to the player with KEY_SERVER_ERROR_NOT_CONNECTED.
	/// </summary>
	public enum ServerErrorType
	{
		None = 0,

		FailedUnkown = 1,
		FailedCommunication = 2,
		FailedSaveInvalidUserID = 3,
		FailedCloseServer = 4,
		FailedExpireSessionKey = 5,
		FailedBlockUser = 6,
		FailedDifferenceSessionKey = 7,
		FailedInvalidVersion = 8,
		FailedDifferentGoogleAccount = 9,
		FailedOtherGoogleAccountLinked = 10,
		FailedNotFoundCouponID = 11,
		FailedInvalidCouponTime = 12,
		FailedUnusableCouponID = 13,
		FailedUsedCouponID = 14,
		FailedUsedPromotion = 15,

		WarningExistSessionKey = 100,
		WarningLowVersion = 101,
	}
}
