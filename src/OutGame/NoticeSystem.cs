namespace OutGame
{
	/// <summary>
	/// One queued notice of NoticeUIAgent. It holds its pending data until its UI is hidden.
	/// </summary>
	public interface NoticeSystem
	{
		/// <summary>
		/// True from ShowUI until the notice UI is hidden.
		/// </summary>
		bool isShowing	{ get; }
		/// <summary>
		/// True when no data is pending, so the agent drops the entry.
		/// </summary>
		bool isEmpty	{ get; }

		void ShowUI();
	}
}
