using UnityEngine;
using System.Collections.Generic;
using Utility;

namespace Common.UI
{
    /// <summary>
    /// Shows a price in the part that fits its PriceType: Currency (icon and amount) for coins,
    /// cash colours and skill points, Cash (the store's price text) for real money, and Other for
    /// ads and free. The part list is indexed by PrintType; the parts of the other types are hidden.
    /// </summary>
    public class PriceUI : MonoObject
    {
        [SerializeField] private List<GameObject> print_object_list_ = null;

        [SerializeField] private UITexture currency_icon_texture_ = null;
        [SerializeField] private UILabel currency_value_label_ = null;
        [SerializeField] private UILabel cash_label_ = null;
        [SerializeField] private UILabel other_label_ = null;

        public void SetPrice(PriceType type, int price)
        {
            // Comma grouping as in CurrencyInfoUI, e.g. 1234567 shows as "1,234,567".
            SetPrice(type, string.Format("{0:#,##0}", price));
        }

        public void SetPrice(PriceType type, string price)
        {
            PrintType print_type = ToPrintType(type);

            ShowPrintObject(print_type);

            switch (print_type)
            {
                case PrintType.Currency:
                    if (null != currency_icon_texture_)
                    {
                        currency_icon_texture_.mainTexture = GetCurrencyIcon(type.ToCurrencyType());
                    }

                    if (null != currency_value_label_)
                    {
                        currency_value_label_.text = price;
                    }
                    break;

                case PrintType.Cash:
                    if (null != cash_label_)
                    {
                        cash_label_.text = price;
                    }
                    break;

                case PrintType.Other:
                    if (null != other_label_)
                    {
                        other_label_.text = price;
                    }
                    break;
            }
        }

        public static PrintType ToPrintType(PriceType type)
        {
            switch (type)
            {
                case PriceType.Coin:
                case PriceType.RedCash:
                case PriceType.BlueCash:
                case PriceType.SkillPoint:
                    return PrintType.Currency;

                case PriceType.Cash:
                    return PrintType.Cash;

                case PriceType.AD:
                case PriceType.Free:
                    return PrintType.Other;
            }

            return PrintType.Unknown;
        }

        private void ShowPrintObject(PrintType print_type)
        {
            for (int i = 0; i < print_object_list_.Count; ++i)
            {
                if (null != print_object_list_[i])
                {
                    print_object_list_[i].SetActive((int)print_type == i);
                }
            }
        }

        private Texture GetCurrencyIcon(CurrencyType type)
        {
            // The icon of the first "other" item of the currency's type, as CurrencyInfoUI does.
            int item_id = GameTable<ItemTableDataManager>.instance.GetOtherItemIDOfFirstByType(type.ToOtherItemType());

            if (GameTable<ItemTableDataManager>.instance.IsInvalidItemID(item_id))
            {
                return null;
            }

            return GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id).iconTexture;
        }
    }
}
