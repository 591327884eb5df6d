/*
 * Merges every equipment smelting page contract into one listener that can also switch between
 * smelt page types.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public enum SmeltEquipmentItemPageType
	{
		Unknown = -1,
		Level,
		Enhance,
		Option,
		Elevation,
		Combine,
		Property,
		Gem,
		Limitbreak,
		/// <summary>
		/// Level is 0 and Limitbreak is 7, so Max is 8, which equals the number of real page types.
		/// </summary>
		Max
	}

	/// <summary>
	/// Several bases declare the same member: materialInfoSystem comes from four of them and
	/// materialBinderSystem from two. One member in the implementer satisfies each name unless
	/// explicit implementation keeps them apart.
	/// </summary>
	public interface SmeltEquipmentItemPageEventListener : EquipmentItemExpUpPageEventListener ,
														   EquipmentItemEnhanceUpPageEventListener ,
														   EquipmentItemChangeSubAbilityPageEventListener ,
														   EquipmentItemElevationUpPageEventListener ,
														   EquipmentItemCombinePageEventListener ,
														   EquipmentItemPropertyUpPageEventListener ,
														   EquipmentItemGemPageEventListener,
														   EquipmentItemLimitbreakUpPageEventListener
	{
		void OnChangePageType( SmeltEquipmentItemPageType type );
	}
}
