namespace CI
{
	/// <summary>
	/// The type that CI.PopupUI reports; the scene places no popup of it.
	/// </summary>
	public enum PopupUIType
	{
		Notification,
	}
}
