namespace OutGame.UI
{
	/// <summary>
	/// The listener handed to TopBarUIManager.ShowTopBarUI. Each top bar widget casts it to its own
	/// listener type (BackButtonTopbarEvenetListener, CurrencyTopbarEventListener, ...).
	/// </summary>
	public interface TopbarEventListener
	{
	}
}
