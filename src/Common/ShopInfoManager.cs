/*
 * Entry point for the shop: groups by position or category, products and reward lists by shop id,
 * and gainable checks overall or per category. Its events report expired buy waits, restored
 * purchases and purchases within a group, using delegate types from ShopInfoManagerImpl.
 */
using System.Collections.Generic;

namespace Common
{
    public interface ShopInfoManager
    {
        event ShopInfoManagerImpl.OnExpiredWaitBuyTime onExpiredWaitBuyTime;
        event ShopInfoManagerImpl.OnRestorePurchase onRestorePurchase;
        event ShopInfoManagerImpl.OnBuyShopItemInGroup onBuyShopItemInGroup;

        bool HasGainable();
        bool HasGainableByCategory(ShopCategory category);

        int GetCountOfShopInfoGroup();
        ShopInfoGroup GetShopInfoGroupByIndex(int index);
        ShopInfoGroup GetShopInfoGroupByCategory(ShopCategory category);
        ShopInfo GetShopInfoByShopID(int shop_id);
        List<RewardInfo> GetShopRewardListByShopID(int shop_id);
    }
}
