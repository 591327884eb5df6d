/*
 * Wraps Unity IAP for a store that sells only consumables. Init loads saved receipts, registers
 * every configured product under its Google Play and Apple IDs, builds a receipt validator and
 * starts store setup; Unity IAP then calls OnInitialized, ProcessPurchase and OnPurchaseFailed. A
 * purchase started with PurchaseByProductID is validated on Android and iOS and stored in the
 * receipt manager, which saves it, and is then reported through onSuccess and onSuccessOnce.
 * Failures go out as a reason string through onFail and onFailOnce. Both Once events are cleared
 * together after the first outcome, so callers subscribe them again before each purchase.
 */
namespace Common
{
    using Utility;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Purchasing;
    using UnityEngine.Purchasing.Extension;
    using UnityEngine.Purchasing.Security;

    public class IAPAgent : MonoSingleton<IAPAgent>, IStoreListener
    {
        /// <summary>
        /// Public key handed to the Google Play configuration in Init; filled in through the Unity
        /// inspector.
        /// </summary>
        [SerializeField]
        private string google_play_key_ = string.Empty;
        [SerializeField]
        private List<Products> products_list_ = new List<Products>();
        private IAPReceiptDataManagerImpl receipt_data_manager_ = new IAPReceiptDataManagerImpl();
        private CrossPlatformValidator validator_;
        private StandardPurchasingModule module_;
        private IStoreController store_controller_;
        private IExtensionProvider store_extension_provider_;
        private IAppleExtensions apple_extensions_;
        /// <summary>
        /// Becomes true as soon as Init returns, before OnInitialized arrives, and false again in
        /// UnInit; it does not show that the store controller is ready.
        /// </summary>
        private bool is_inited_;

        public event OnFail onFail;

        /// <summary>
        /// Fires at most once: SuccessProcess and FailProcess both clear it, along with
        /// onSuccessOnce, whichever outcome comes first.
        /// </summary>
        public event OnFail onFailOnce;

        /// <summary>
        /// Cleared only after a restore result is delivered; purchase outcomes leave it subscribed.
        /// </summary>
        public event OnRestoreApplePurchase onRestoreApplePurchaseOnce;

        public event OnSuccess onSuccess;

        public event OnSuccess onSuccessOnce;

        public bool isInited =>
            this.is_inited_;

        public void Init()
        {
            this.receipt_data_manager_.Init();
            this.receipt_data_manager_.LoadFromLocalData();
            this.module_ = StandardPurchasingModule.Instance();
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(this.module_, new IPurchasingModule[0]);
            builder.Configure<IGooglePlayConfiguration>().SetPublicKey(this.google_play_key_);
            foreach (Products current in this.products_list_)
            {
                // Every product is registered as Consumable, and the explicit cast below maps its
                // AOSID and IOSID to the store-specific IDs.
                builder.AddProduct(current.productID, ProductType.Consumable, (IDs) current);
            }
            // Checks receipts in ProcessPurchase against the tangle data and this app's bundle
            // identifier.
            this.validator_ = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            // Setup finishes asynchronously in OnInitialized or OnInitializeFailed; until
            // OnInitialized runs, store_controller_ and apple_extensions_ stay null.
            UnityPurchasing.Initialize(this, builder);
            this.is_inited_ = true;
        }

        public string GetLocalizePriceByProductID(string product_id)
        {
            // Before OnInitialized, and for an unknown product ID, the result is an empty string
            // rather than a price.
            if (this.store_controller_ == null)
            {
                return string.Empty;
            }
            Product product = this.store_controller_.products.WithID(product_id);
            if (product == null)
            {
                return string.Empty;
            }
            return product.metadata.localizedPriceString;
        }

        public void PurchaseByProductID(string product_id)
        {
            // With no store controller, callers hear of it through FailProcess with reason
            // Unknown, which also clears both Once handlers.
            if (this.store_controller_ == null)
            {
                this.FailProcess(PurchaseFailureReason.Unknown.ToString());
                return;
            }
            Product product = this.store_controller_.products.WithID(product_id);
            // An unknown or unavailable product returns without firing any event, so Once handlers
            // stay subscribed.
            if ((product == null) || !product.availableToPurchase)
            {
                return;
            }
            this.store_controller_.InitiatePurchase(product);
        }

        public void RestoreApplePurchase()
        {
            // Uses the Apple extension obtained in OnInitialized; the result comes back through
            // OnTransactionsRestored.
            this.apple_extensions_.RestoreTransactions(new Action<bool>(this.OnTransactionsRestored));
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Receipts are validated only on Android and iPhone players; on other platforms, the
            // editor among them, the purchase is recorded without a check.
            if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
            {
                try
                {
                    this.validator_.Validate(args.purchasedProduct.receipt);
                }
                catch (IAPSecurityException)
                {
                    this.FailProcess(PurchaseFailureReason.PurchasingUnavailable.ToString());
                    // Complete is returned even for a rejected receipt, so Unity IAP treats the
                    // purchase as finished and does not deliver it again.
                    return PurchaseProcessingResult.Complete;
                }
                catch (Exception)
                {
                    this.FailProcess(PurchaseFailureReason.PurchasingUnavailable.ToString());
                    return PurchaseProcessingResult.Complete;
                }
            }
            // AddReceiptData also writes the whole receipt list to PlayerPrefs; it returns null
            // when the product ID is empty, and that null is still passed to the success handlers.
            IAPReceiptData receipt_data = this.receipt_data_manager_.AddReceiptData(args.purchasedProduct.definition.id, args.purchasedProduct.definition.storeSpecificId, args.purchasedProduct.receipt);
            this.SuccessProcess(receipt_data);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {
            this.FailProcess(r.ToString());
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.store_controller_ = controller;
            this.store_extension_provider_ = extensions;
            this.apple_extensions_ = this.store_extension_provider_.GetExtension<IAppleExtensions>();
            this.apple_extensions_.RegisterPurchaseDeferredListener(new Action<Product>(this.OnDeferred));
        }

        private void OnTransactionsRestored(bool success)
        {
            this.OnRestoreApplePurchaseProcess(success);
        }

        private void OnDeferred(Product item)
        {
        }

        private void SuccessProcess(IAPReceiptData receipt_data)
        {
            if (this.onSuccess != null)
            {
                this.onSuccess(receipt_data);
            }
            if (this.onSuccessOnce != null)
            {
                this.onSuccessOnce(receipt_data);
            }
            // Both Once handlers are dropped after firing, so this purchase's callbacks cannot
            // fire again for the next one.
            this.onSuccessOnce = null;
            this.onFailOnce = null;
        }

        private void FailProcess(string description)
        {
            if (this.onFail != null)
            {
                this.onFail(description);
            }
            if (this.onFailOnce != null)
            {
                this.onFailOnce(description);
            }
            this.onSuccessOnce = null;
            this.onFailOnce = null;
        }

        private void OnRestoreApplePurchaseProcess(bool success)
        {
            if (this.onRestoreApplePurchaseOnce != null)
            {
                this.onRestoreApplePurchaseOnce(success);
                this.onRestoreApplePurchaseOnce = null;
            }
        }

        public override void ResetSingleton()
        {
            this.UnInit();
        }

        public void UnInit()
        {
            // Empties the receipt list in memory and the manager's static instance; the copy saved
            // in PlayerPrefs is kept.
            this.receipt_data_manager_.UnInit();
            this.is_inited_ = false;
        }

        [Serializable]
        public class Products
        {
            public string productID = string.Empty;
            public string AOSID = string.Empty;
            public string IOSID = string.Empty;

            /// <summary>
            /// Only non-empty IDs are added, so a product with just AOSID "a" yields one entry, "a"
            /// for GooglePlay; a product with neither ID yields an empty set.
            /// </summary>
            public static explicit operator IDs(Products data)
            {
                IDs ids = new IDs();
                if (!string.IsNullOrEmpty(data.AOSID))
                {
                    ids.Add(data.AOSID, new string[] { "GooglePlay" });
                }
                if (!string.IsNullOrEmpty(data.IOSID))
                {
                    ids.Add(data.IOSID, new string[] { "AppleAppStore" });
                }
                return ids;
            }
        }

        public delegate void OnFail(string description);

        public delegate void OnRestoreApplePurchase(bool success);

        public delegate void OnSuccess(IAPReceiptData receipt_data);
    }
}
