/*
 * Fills a message box body with its content label text and, when a price widget is assigned, a
 * price.
 */
using UnityEngine;
using Utility;

namespace Common.UI
{
    public class MessageBoxContentUI : MonoObject
    {
        [SerializeField] private UILabel content_label_;
        [SerializeField] private PriceUI price_ui_;
        [SerializeField] private UITable table_;

        public void SetContent(string text)
        {
            content_label_.text = text;
        }

        public void SetPrice(PriceType type, string price)
        {
            // The widget's visibility is left unchanged here, unlike in the button setters.
            if (null != price_ui_)
            {
                price_ui_.SetPrice(type, price);
            }
        }
    }
}
