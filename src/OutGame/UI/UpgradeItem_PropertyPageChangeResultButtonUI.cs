/*
 * Shows the property level up price. On click it opens an OK/Cancel message box whose OK runs the
 * owner's property up handler.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Common.UI;
	using Utility;

	public class UpgradeItem_PropertyPageChangeResultButtonUI : MonoObject
	{
		[SerializeField]
		UpgradeItem_PageListItemPropertyPageUI owner_;

		[SerializeField]
		PriceUI price_ui_;

		public void SetPrice(CurrencyType type, int price)
		{
			price_ui_.SetPrice(type.ToPriceType(), price);
		}

		public void OnPropertyLevelUpClick()
		{
			// The handler is subscribed to onOKOnce before the box is shown, so it is in place
			// when OK is pressed.
			MessageBoxUI.instance.onOKOnce += owner_.listener.OnPropertyUp;
			MessageBoxUI.instance.Show(StringTable.Get("KEY_SMELTEQUIPMENTITEM_12"), MessageBoxType.Ok_Cancel);
		}
	}
}
