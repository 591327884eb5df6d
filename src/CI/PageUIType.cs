namespace CI
{
	/// <summary>
	/// The CI scene has one page, the logo splash (CIPageUI).
	/// </summary>
	public enum PageUIType
	{
		CI,
	}
}
