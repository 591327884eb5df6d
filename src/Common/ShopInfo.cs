/*
 * Live state of one shop product: category and subcategory, price type and price, purchase count
 * against its maximum, and a buyable flag. It has two timers, a wait before buying and a restore
 * time, each with an end time, time left and an expired flag.
 */
using System;

namespace Common
{
    public interface ShopInfo
    {
        int shopID { get; }
        ShopCategory category { get; }
        string subCategory { get; }

        PriceType priceType { get; }
        /// <summary>
        /// Price here is a string, while ShopTableData.price is an int.
        /// </summary>
        string price { get; }

        int purchaseCount { get; }
        int purchaseMaxCount { get; }

        bool isBuyable { get; }

        DateTime waitBuyFinishTime { get; }
        TimeSpan remainingWaitBuyTime { get; }
        bool isExpiredWaitBuyTime { get; }

        DateTime restoreFinishTime { get; }
        TimeSpan remainingRestoreTime { get; }
        bool isExpiredRestoreTime { get; }

        ShopTableData shopTableData { get; }

        bool HasGainable();
    }
}
