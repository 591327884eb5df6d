/*
 * Holds one stored purchase receipt: product IDs set by the caller, plus store, transaction ID and
 * payload read from the receipt JSON. It round-trips these five fields through LitJson for local
 * storage and for log text, and looks up its shop table row lazily from productID.
 */
namespace Common
{
    using LitJson;

    public class IAPReceiptDataImpl : IAPReceiptData
    {
        private ShopTableData shop_table_data_;
        private string product_id_ = string.Empty;
        private string store_product_id_ = string.Empty;
        private string store_ = string.Empty;
        private string transaction_id_ = string.Empty;
        private string pay_load_ = string.Empty;

        public string payLoad =>
            this.pay_load_;

        public string productID
        {
            get => 
                this.product_id_;
            set => 
                this.product_id_ = value;
        }

        /// <summary>
        /// Returns 0 when productID is empty or no shop row matches it.
        /// </summary>
        public int shopID
        {
            get
            {
                ShopTableData shopTableData = this.shopTableData;
                return ((shopTableData != null) ? shopTableData.shopID : 0);
            }
        }

        public ShopTableData shopTableData
        {
            get
            {
                // The lookup is cached only once it finds a row, so a null result is retried on
                // every access; changing productID after a row is cached does not refresh it.
                if ((this.shop_table_data_ == null) && !string.IsNullOrEmpty(this.productID))
                {
                    this.shop_table_data_ = GameTable<ShopTableDataManager>.instance.GetShopTableDataByProductID(this.product_id_);
                }
                return this.shop_table_data_;
            }
        }

        public string store =>
            this.store_;

        public string storeProductID
        {
            get => 
                this.store_product_id_;
            set => 
                this.store_product_id_ = value;
        }

        public string transactionID =>
            this.transaction_id_;

        /// <summary>
        /// A field is overwritten only when jdata gives a non-null value for its key; otherwise the
        /// earlier value stays, such as a product ID set before the call. Returns false only for
        /// null jdata.
        /// </summary>
        public bool LoadFromJsonData(JsonData jdata)
        {
            if (jdata != null)
            {
                if (jdata["product_id"] != null)
                {
                    this.product_id_ = (string) jdata["product_id"];
                }
                if (jdata["store_product_id"] != null)
                {
                    this.store_product_id_ = (string) jdata["store_product_id"];
                }
                if (jdata["Store"] != null)
                {
                    this.store_ = (string) jdata["Store"];
                }
                if (jdata["TransactionID"] != null)
                {
                    this.transaction_id_ = (string) jdata["TransactionID"];
                }
                if (jdata["Payload"] != null)
                {
                    this.pay_load_ = (string) jdata["Payload"];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Key names match those read by LoadFromJsonData, so a saved entry reloads with the same
        /// five fields.
        /// </summary>
        public JsonData SaveToJsonData()
        {
            JsonData data = new JsonData();
            data["product_id"] = this.productID;
            data["store_product_id"] = this.storeProductID;
            data["Store"] = this.store_;
            data["TransactionID"] = this.transaction_id_;
            data["Payload"] = this.pay_load_;
            return data;
        }

        /// <summary>
        /// IAPAgent's billing log sends this JSON text as the receipt.
        /// </summary>
        public override string ToString() => 
            this.SaveToJsonData().ToJson();
    }
}
