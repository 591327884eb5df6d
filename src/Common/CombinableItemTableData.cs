/*
 * Material row: kind, grade, exp given, use price, and a base chance plus a failure bonus chance
 * for property and for limitbreak; each gacha check also takes a caller's bonus_prob.
 */
namespace Common
{
	public interface CombinableItemTableData : ItemTableData {
		CombinableItemType combinableType {get;}
		int grade {get;}

		int materialGainExp {get;}
		CurrencyType materialUsePriceType {get;}
		int materialUsePrice {get;}
		
		float propertyMaterialProb {get;}
		float propertyMaterialFailureBonusProb {get;}

		float limitbreakMaterialProb {get;}
		float limitbreakMaterialFailureBonusProb {get;}

		int GetEnhanceLevelByRandomChoice();
		bool IsSuccessGachaProperty(float bonus_prob);
		bool IsSuccessGachaLimitbreak(float bonus_prob);
	}
}
