namespace ServerConnect.UI
{
	/// <summary>
	/// The scene has no popups of its own; Count is what the base PopupUI reports.
	/// </summary>
	public enum PopupUIType
	{
		Count,
	}
}
