/*
 * Describes stored in-app purchase receipts and a manager for them. The manager lists receipts by
 * index and completes them either one at a time by transaction ID, reporting success as a bool, or
 * all at once.
 */
namespace Common
{
    //--------------------------------------------//
    public interface IAPReceiptData
    {
        int shopID { get; }
        ShopTableData shopTableData { get; }

        string productID { get; }
        string storeProductID { get; }
        string store { get; }
        string transactionID { get; }
        string payLoad { get; }
    }

    public interface IAPReceiptDataManager
    {
        int GetCountOfReceiptData();
        IAPReceiptData GetReceiptDataByIndex(int index);
        
        bool CompletePurchase(string transaction_id);
        void CompletePurchaseAll();
    }
}
