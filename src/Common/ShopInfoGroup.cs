/*
 * Shop products of one category, walked as a flat list or by subcategory through a
 * count-then-index pair. GetShopInfoByID<T> returns the product typed as a reference type T.
 * Gainable checks cover the whole group or one subcategory.
 */
using System.Collections.Generic;

namespace Common
{
    public interface ShopInfoGroup
    {
        ShopCategory category { get; }

        int GetCountOfShopInfo();
        ShopInfo GetShopInfoByIndex(int index);
        ShopInfo GetShopInfoByID(int shop_id);
        T GetShopInfoByID<T>(int shop_id) where T : class;

        List<string> GetShopSubCategoryList();
        int GetCountOfSubCategoryShopInfo(string sub_category);
        ShopInfo GetShopInfoBySubCategoryAndIndex(string sub_category, int index);
        List<RewardInfo> GetShopRewardListByShopID(int shop_id);

        bool HasGainable();
        bool HasGainableBySubCategory(string sub_category);
    }
}
