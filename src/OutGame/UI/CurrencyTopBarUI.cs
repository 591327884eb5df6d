/*
 * Shows one entry per configured currency type and routes charge requests back to the bar's
 * listener. CurrencyTopBarUI activates its Currency_ItemUI list when shown, ticks it every frame
 * and releases it when hidden. Each item looks up its CurrencyInfo by type on Init and copies it
 * into its display widget on every MoveFrame.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
    public class Currency_ItemUI : MonoObject
    {
        /// <summary>
        /// Each item holds a reference to its owning bar so that a click can reach the listener the
        /// bar received in Active.
        /// </summary>
        [SerializeField] private CurrencyTopBarUI owner_ = null;
        [SerializeField] private CurrencyInfoUI print_ui_ = null;
        [SerializeField] private CurrencyType currency_type_;

        private CurrencyInfo currency_ = null;

        public void Init()
        {
            // Looked up only on Init, which the owning bar calls in Active. Until then currency_
            // stays null and MoveFrame draws nothing.
            currency_ = AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType(currency_type_);
        }

        public void UnInit()
        {
            currency_ = null;
        }

        public void MoveFrame()
        {
            // The whole info object is pushed again on every frame, so the display follows amount
            // changes without any event.
            if (null != currency_ && null != print_ui_)
            {
                print_ui_.SetCurrencyInfo(currency_);
            }
        }

        public void OnChargeClick()
        {
            // The currency type is taken from this item's serialized field, so one listener method
            // serves every entry.
            owner_.listener.OnChargeCurrency(currency_type_);
        }
    }

    public class CurrencyTopBarUI : TopBarUI
    {
        [SerializeField] private List<Currency_ItemUI> list_ui_ = null;

        private CurrencyTopbarEventListener listener_ = null;
        public CurrencyTopbarEventListener listener
        {
            get { return listener_; }
        }

        public override TopBarFlags Type
        {
            get { return TopBarFlags.Currency; }
        }

        /// <summary>
        /// The items are not initialized here; they only look up their currency when the bar is
        /// activated.
        /// </summary>
        public override void Init()
        {
            SetActive(false);
        }

        public override void UnInit()
        {

        }

        public override void Active(TopbarEventListener listener)
        {
            SetActive(true);

            // The listener is stored before the items are initialized, so it is already set when a
            // charge click arrives.
            listener_ = listener as CurrencyTopbarEventListener;

            foreach(var v in list_ui_)
            {
                v.Init();
            }
        }

        public override void Deactive()
        {
            // The items are released before the bar is hidden. Their next Init, on reactivation,
            // fetches fresh CurrencyInfo objects.
            foreach (var v in list_ui_)
            {
                v.UnInit();
            }

            SetActive(false);
        }

        public override void MoveFrame()
        {
            foreach(var v in list_ui_)
            {
                v.MoveFrame();
            }
        }

        public override void Refresh()
        {
            
        }
    }
}
