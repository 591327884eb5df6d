/*
 * Per-type front over the balances: Value, Supply, IsConsumable and Consume each take a
 * CurrencyType, and two events pair with supply and consume.
 */
namespace Common {
	public interface CurrencyInfoManager {
		event CurrencyInfoManagerImpl.OnSupply onSupply;
		event CurrencyInfoManagerImpl.OnConsume onConsume;

		CurrencyInfo GetCurrencyInfoOfType(CurrencyType type);
		int Value(CurrencyType type);

		void Supply(CurrencyType type, int value);
		bool IsConsumable(CurrencyType type, int value);
		void Consume(CurrencyType type, int value);
    }
}
