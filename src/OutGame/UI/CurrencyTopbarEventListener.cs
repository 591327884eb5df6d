/*
 * Adds a currency charge callback, keyed by currency type, to top bar listeners.
 */
namespace OutGame.UI
{
	public interface CurrencyTopbarEventListener : TopbarEventListener
	{
		void OnChargeCurrency		( Common.CurrencyType type );
	}
}
