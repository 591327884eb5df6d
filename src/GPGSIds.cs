/// <summary>
/// Holds five achievement identifier strings as compile-time constants, so callers can refer to
/// each by name instead of repeating its literal text.
/// </summary>
public static class GPGSIds {
	public const string achievement_test_4 = "ACHIEVEMENT_TEST_4_ID";
	public const string achievement_test_5 = "ACHIEVEMENT_TEST_5_ID";
	public const string achievement_test_1 = "ACHIEVEMENT_TEST_1_ID";
	public const string achievement_test_2 = "ACHIEVEMENT_TEST_2_ID";
	public const string achievement_test_3 = "ACHIEVEMENT_TEST_3_ID";
}
