/*
 * Table row for one shop product: category and subcategory, show and buy flags, price type and int
 * price, and a store product id. It also holds a limited-sale kind and count, a reward id and
 * count, and a tag with display text and icon.
 */
using UnityEngine;

namespace Common
{
    public interface ShopTableData
    {
        int shopID { get; }
        ShopCategory category { get; }
        string subCategory { get; }

        bool isShowable { get; }
        bool isBuyable { get; }

        PriceType priceType { get; }
        int price { get; }
        string productID { get; }

        ShopLimitedSaleType limitedSaleType { get; }
        int limitedSaleCount { get; }

        int rewardID { 
            get; 
        }
        int rewardCount { get; }

        string tag { get; }
        string name { get; }
        string shortDescription { get; }
        string description { get; }
        string iconPath { get; }
        Texture iconTexture { get; }
    }
}
