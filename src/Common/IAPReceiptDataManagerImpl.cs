/*
 * Keeps the receipts that are not yet completed and mirrors them to PlayerPrefs as AES-encrypted
 * JSON, under a key built from the current account's user ID. IAPAgent calls Init and
 * LoadFromLocalData at startup and AddReceiptData for each validated purchase. CompletePurchase
 * and CompletePurchaseAll remove entries, and each add or removal rewrites the whole stored array.
 * Init publishes this object through the static instance field, which UnInit clears along with the
 * list in memory.
 */
namespace Common
{
    using LitJson;
    using Security;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class IAPReceiptDataManagerImpl : IAPReceiptDataManager
    {
        public static IAPReceiptDataManager instance;
        private List<IAPReceiptDataImpl> receipt_data_list_ = new List<IAPReceiptDataImpl>();

        public IAPReceiptData AddReceiptData(string product_id, string spec_product_id, string receipt)
        {
            IAPReceiptData data;
            if (string.IsNullOrEmpty(product_id))
            {
                data = null;
            }
            else
            {
                IAPReceiptDataImpl item = new IAPReceiptDataImpl {
                    productID = product_id,
                    storeProductID = spec_product_id
                };
                // The store receipt JSON supplies store, transaction ID and payload; the product
                // IDs set above are kept unless that JSON carries the same keys.
                item.LoadFromJsonData(JsonMapper.ToObject(receipt));
                this.receipt_data_list_.Add(item);
                this.SaveToLocalData();
                data = item;
            }
            return data;
        }

        public bool CompletePurchase(string transaction_id)
        {
            // Only the first receipt with a matching transaction ID is removed; when none matches,
            // it returns false and nothing is saved.
            IAPReceiptDataImpl data = this.receipt_data_list_.Find(v => v.transactionID == transaction_id);
            if ((data != null) && this.receipt_data_list_.Remove(data))
            {
                this.SaveToLocalData();
                return true;
            }
            return false;
        }

        public void CompletePurchaseAll()
        {
            this.receipt_data_list_.Clear();
            this.SaveToLocalData();
        }

        public int GetCountOfReceiptData() => 
            this.receipt_data_list_.Count;

        public IAPReceiptData GetReceiptDataByIndex(int index)
        {
            // An index at or past Count gives null.
            if (index < this.receipt_data_list_.Count)
            {
                return this.receipt_data_list_[index];
            }
            return null;
        }

        public void Init()
        {
            instance = this;
        }

        public void LoadFromLocalData()
        {
            // The storage key includes AccountInfoManager's userID, so the account must be known
            // before this runs, and each user sees only their own receipts.
            string str = PlayerPrefs.GetString(string.Format("save_receipt_data_{0}", MonoSingleton<AccountInfoManager>.instance.userID));
            if (!string.IsNullOrEmpty(str))
            {
                string json = string.Empty;
                using (AESCipher cipher = new AESCipher("AES_KEY_PLACEHOLDER_000000000000", "AES_IV_PLACEHOLDER_0000000000000"))
                {
                    json = cipher.Decrypt(str);
                }
                JsonData data = JsonMapper.ToObject(json);
                // Loaded entries are appended to whatever the list already holds.
                if (data != null)
                {
                    int index = 0;
                    while (index < data.Count)
                    {
                        IAPReceiptDataImpl item = new IAPReceiptDataImpl();
                        // Null array elements make LoadFromJsonData return false and are skipped.
                        if (item.LoadFromJsonData(data[index]))
                        {
                            this.receipt_data_list_.Add(item);
                        }
                        index++;
                    }
                }
            }
        }

        public void SaveToLocalData()
        {
            JsonData data = new JsonData();
            using (List<IAPReceiptDataImpl>.Enumerator enumerator = this.receipt_data_list_.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    JsonData data2 = enumerator.Current.SaveToJsonData();
                    data.Add(data2);
                }
            }
            string str = string.Empty;
            using (AESCipher cipher = new AESCipher("AES_KEY_PLACEHOLDER_000000000000", "AES_IV_PLACEHOLDER_0000000000000"))
            {
                string json = data.ToJson();
                // If the JSON text is empty, str stays empty and is stored as it is.
                if (!string.IsNullOrEmpty(json))
                {
                    str = cipher.Encrypt(json);
                }
            }
            PlayerPrefs.SetString(string.Format("save_receipt_data_{0}", MonoSingleton<AccountInfoManager>.instance.userID), str);
            // Writes PlayerPrefs to disk right away, not only at application exit.
            PlayerPrefs.Save();
        }

        public void UnInit()
        {
            this.receipt_data_list_.Clear();
            instance = null;
        }
    }
}
