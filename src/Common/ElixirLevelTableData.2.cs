/*
 * One elixir level row: level, price with its currency, material items as int pairs, and ability
 * data by index or type.
 */
namespace Common
{
	public interface ElixirLevelTableData {
		int id {get;}
		int level {get;}
		bool isMaxLevel {get;}

		CurrencyType priceType {get;}
		int price {get;}

		int GetCountOfMaterialItem();
		Utility.Tuple<int, int> GetMaterialItemDataByIndex(int index);

		int GetCountOfAbilityData();
		AbilityData GetAbilityDataByIndex(int index);
		AbilityData GetAbilityDataByAbilityType(AbilityType type);
	}
}
