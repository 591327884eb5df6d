/*
 * An elevation purchase button. It shows its cost through the price view, and a click forwards to
 * the owning upgrade page's listener as OnElevationUp.
 */
namespace OutGame.UI
{
    public class UpgradeGem_ChangeResultElevationButtonUI : Utility.MonoObject
    {
        [UnityEngine.SerializeField]
        Common.UI.PriceUI price_ui_;

        [UnityEngine.SerializeField]
        UpgradeGemPageUI owner_;

        public void SetPrice(Common.CurrencyType type, int price)
        {
            price_ui_.SetPrice(type.ToPriceType(), price);
        }

        public void OnElevationClick()
        {
            owner_.listener.OnElevationUp();
        }
    }
}
