/*
 * Sets up the OK and Cancel buttons of a message box through matched pairs of setters for label
 * text, icon and price. Each setter does nothing when its serialized reference is unassigned.
 * Otherwise it shows or hides the element based on the value passed in. Icon changes also re-lay
 * out the button's table, so the remaining children shift to fill or make room.
 */
using UnityEngine;
using Utility;

namespace Common.UI
{
    public class MessageBoxButtonUI : MonoObject
    {
        [SerializeField] private UILabel ok_button_label_;
        [SerializeField] private UILabel cancel_button_label_;
        [SerializeField] private UITexture ok_button_icon_;
        [SerializeField] private UITexture cancel_button_icon_;
        [SerializeField] private UITable ok_button_table_;
        [SerializeField] private UITable cancel_button_table_;
        [SerializeField] private PriceUI ok_price_ui_;
        [SerializeField] private PriceUI cancel_price_ui_;

        public void SetOKButtonText(string text)
        {
            if (null != ok_button_label_)
            {
                // Null or empty text hides the label, but the text is still assigned, so the label
                // holds the empty value.
                ok_button_label_.SetActive(!string.IsNullOrEmpty(text));
                ok_button_label_.text = text;
            }
        }

        public void SetCancelButtonText(string text)
        {
            if (null != cancel_button_label_)
            {
                cancel_button_label_.SetActive(!string.IsNullOrEmpty(text));
                cancel_button_label_.text = text;
            }
        }

        public void SetOkButtonIcon(Texture icon_texture)
        {
            if (null != ok_button_icon_)
            {
                ok_button_icon_.mainTexture = icon_texture;
                // Sizes the widget to the new texture before visibility is decided; a null texture
                // then hides the icon.
                ok_button_icon_.MakePixelPerfect();
                ok_button_icon_.SetActive(null != icon_texture);

                // Re-runs the table layout, because showing or hiding the icon changes the space
                // the other children occupy.
                ok_button_table_.Reposition();
            }
        }

        public void SetCancelButtonIcon(Texture icon_texture)
        {
            if (null != cancel_button_icon_)
            {
                cancel_button_icon_.mainTexture = icon_texture;
                cancel_button_icon_.MakePixelPerfect();;
                cancel_button_icon_.SetActive(null != icon_texture);

                cancel_button_table_.Reposition();
            }
        }


        public void SetOkButtonPrice(PriceType type , string price)
        {
            if (null != ok_price_ui_)
            {
                // PriceType.Unknown hides the price widget, yet SetPrice still receives the type
                // and price.
                ok_price_ui_.SetActive(PriceType.Unknown != type);
                ok_price_ui_.SetPrice(type, price);
            }
        }

        public void SetCancelButtonPrice(PriceType type, string price)
        {
            if (null != cancel_price_ui_)
            {
                // Mirrors the OK price: Unknown hides the widget, and any other type shows it
                // before the price is set.
                cancel_price_ui_.SetActive(PriceType.Unknown != type);
                cancel_price_ui_.SetPrice(type, price);
            }
        }

    }
}
