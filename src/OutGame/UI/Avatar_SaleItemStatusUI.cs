/*
 * Shows the state of the sale selection. The total price and the sale button appear only while
 * something is selected, and a label shows the selected count against the selection limit. The
 * batch sale button opens a confirmation box with the sale price and count, and OK asks the
 * owner's listener to sell everything selected. Init and Refresh redraw the panel.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    // 판매 상태.
    public class Avatar_SaleItemStatusUI : Utility.MonoObject
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private PriceUI price_ui_ = null;
        [SerializeField]
        private UILabel count_label_ = null;
        [SerializeField]
        private GameObject sale_button_obj_ = null;

        #region unity function

        #endregion

        #region interface 

        public void Init()
        {
            this.FillUI();
        }
        public void UnInit()
        {
        }
        public void Refresh()
        {
            this.FillUI();
        }
        public void MoveFrame()
        {
        }

        #endregion

        #region implementation

        private void FillUI()
        {
            if(this.owner_.listener.selectSaleItemSystem.HasSelected() == true)
            {
                // The price type comes from the account's currency entry for the sale price type.
                var currency_info = Common.AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType(this.owner_.listener.selectSaleItemSystem.salePriceType);

                this.price_ui_.SetActive(true);
                this.price_ui_.SetPrice(currency_info.type.ToPriceType(), this.owner_.listener.selectSaleItemSystem.salePrice);
                
                this.sale_button_obj_.SetActive(true);
            }
            else
            {
                // With no selection the price and the sale button are hidden, but the count label
                // below is still updated.
                this.price_ui_.SetActive(false);
                this.sale_button_obj_.SetActive(false);
            }

            // For example, 3 items selected against a limit of 30 reads "3 / 30".
            this.SetCount(this.owner_.listener.selectSaleItemSystem.GetCountOfItemInfo(), this.owner_.listener.selectSaleItemSystem.maxSelectCount);
        }
        private void SetCount(int curr_count, int max_count)
        {
            this.count_label_.text = string.Format("{0} / {1}", curr_count, max_count);
        }

        #endregion

        #region button event

        public void OnBatchSaleItemClick()
        {
            // Only an OK callback is registered, so cancelling leaves the selection as it is.
            MessageBoxUI.instance.onOKOnce += delegate()
            {
                this.owner_.listener.OnSaleAllBySelectedItem();
            };
            MessageBoxUI.instance.contentType = MessageBoxContentType.Price;
            MessageBoxUI.instance.priceType = this.owner_.listener.selectSaleItemSystem.salePriceType.ToPriceType();
            MessageBoxUI.instance.price = this.owner_.listener.selectSaleItemSystem.salePrice.ToString();
            MessageBoxUI.instance.Show(StringTable.Format("KEY_AVATAR_25", this.owner_.listener.selectSaleItemSystem.saleCount), MessageBoxType.Ok_Cancel);
        }
        
        #endregion
    }
}
