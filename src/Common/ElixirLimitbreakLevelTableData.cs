/*
 * One limit break row: its level, a max-level flag, an increaseMaxLevel amount, a price with its
 * currency, and ability data.
 */
namespace Common
{
	public interface ElixirLimitbreakLevelTableData {
		int limitbreakLevel {get;}
		bool isMaxLevel {get;}

		int increaseMaxLevel {get;}

		CurrencyType priceType {get;}
		int price {get;}

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		AbilityData GetAbilityDataByAbilityType(AbilityType type);
	}
}
