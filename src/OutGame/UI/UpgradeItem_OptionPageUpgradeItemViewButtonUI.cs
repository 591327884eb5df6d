/*
 * Shows the sub-ability reset price and, on click, asks the owner's listener to change the sub
 * abilities.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Common.UI;
	using Utility;

	public class UpgradeItem_OptionPageUpgradeItemViewButtonUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_PageListItemOptionPageUI owner_;

		[SerializeField]
		PriceUI price_ui_;

		public void SetPrice(CurrencyType type, int price)
		{
			// The currency type is converted to the price display's own type before it is shown.
			price_ui_.SetPrice(type.ToPriceType(), price);
		}

		public void OnChangeOptionClick()
		{
			owner_.listener.OnChangeSubAbility();
		}
	}
}
