/*
 * Declares the read-only material, sale and probability values that both selection interfaces
 * inherit, plus a selection type tag with Unknown at -1.
 */
namespace OutGame
{
	public interface SelectItemSystem
	{
		int			useMaterialExp		{ get; }
		Common.CurrencyType							materialPriceType	{ get; }
		int									materialPrice		{ get; }
		Common.CurrencyType							salePriceType		{ get; }
		int									salePrice			{ get; }
		int			saleCount			{ get; }
		float	propertyProb		{ get; }
		float	limitebreakProb		{ get; }
	}

	public enum SelectItemSystemType
	{
		Unknown = -1,
		ItemInfo,
		ItemOverlapBinder
	}
}
