/*
 * Owns the account's shop state. Init builds one ShopInfoGroupImpl for each category value 0, 1
 * and 2, subscribes to each group's three events, and re-raises them to its own subscribers.
 * Lookups by shop ID first read the shop table to find the row's category, then ask the matching
 * group. Per-frame updates, saving, loading and default setting are passed down to every group,
 * and each group is saved under group_category_ followed by its category name. UnInit clears both
 * collections so Init can run again.
 */
using System.Collections.Generic;

namespace Common {
    public class ShopInfoManagerImpl : AccountInfo<ShopInfoManager>, ShopInfoManager {
        public delegate void OnExpiredWaitBuyTime(ShopInfoGroup group, ShopInfo info);
        public delegate void OnRestorePurchase(ShopInfoGroup group, ShopInfo info);
        public delegate void OnBuyShopItemInGroup(ShopInfoGroup group, ShopInfo info);

        public event OnExpiredWaitBuyTime onExpiredWaitBuyTime = null;
        public event OnRestorePurchase onRestorePurchase = null;
        public event OnBuyShopItemInGroup onBuyShopItemInGroup = null;
    
        /// <summary>
        /// Groups in creation order; group_dict_ holds the same objects keyed by category.
        /// </summary>
        private List<ShopInfoGroupImpl> group_list_ = new List<ShopInfoGroupImpl>();
        private Dictionary<ShopCategory, ShopInfoGroupImpl> group_dict_
            = new Dictionary<ShopCategory, ShopInfoGroupImpl>();

        public override AccountType accountType {
            get { return AccountType.Shop; }
        }

        /// <summary>
        /// Sets category before the group's Init, because the group reads it to select table rows;
        /// handlers are also attached before Init. A second Init without UnInit makes
        /// group_dict_.Add throw on the repeated category.
        /// </summary>
        public override void Init() {
            for(int i = 0; i < 3; ++i) {
                var group_info = new ShopInfoGroupImpl() {
                    category = (ShopCategory)i
                };

                group_info.onExpiredWaitBuyTime += OnExpiredWaitBuyTimeReceive;
                group_info.onRestorePurchase += OnRestorePurchaseReceive;
                group_info.onBuyShopItem += OnBuyShopItemReceive;

                group_info.Init();

                group_list_.Add(group_info);
                group_dict_.Add(group_info.category, group_info);
            }
        }

        public override void UnInit() {
            foreach(var group in group_list_) {
                group.UnInit();
                group.onExpiredWaitBuyTime -= OnExpiredWaitBuyTimeReceive;
                group.onRestorePurchase -= OnRestorePurchaseReceive;
                group.onBuyShopItem -= OnBuyShopItemReceive;
            }

            group_list_.Clear();
            group_dict_.Clear();
        }

        public override void MoveFrame() {
            foreach(var group in group_list_) {
                group.MoveFrame();
            }
        }

        public bool HasGainable() {
            return group_list_.Exists(v => { return v.HasGainable(); });
        }

        /// <summary>
        /// Returns false for a category that has no group.
        /// </summary>
        public bool HasGainableByCategory(ShopCategory category) {
            var group = GetShopInfoGroupByCategory(category);
            if(group == null) {
                return false;
            }

            return group.HasGainable();
        }

        public int GetCountOfShopInfoGroup() {
            return group_list_.Count;
        }

        /// <summary>
        /// An index at or past the count returns null.
        /// </summary>
        public ShopInfoGroup GetShopInfoGroupByIndex(int index) {
            if(index < group_list_.Count) {
                return group_list_[index];
            }

            return null;
        }

        public ShopInfoGroup GetShopInfoGroupByCategory(ShopCategory category) {
            ShopInfoGroupImpl group = null;
            if(group_dict_.TryGetValue(category, out group)) {
                return group;
            }

            return null;
        }

        /// <summary>
        /// Finds the group from the table row's category instead of searching every group. Returns
        /// null when the ID has no row or no group exists for its category.
        /// </summary>
        public ShopInfo GetShopInfoByShopID(int shop_id) {
            var shop_data = GameTable<ShopTableDataManager>.instance.GetShopTableDataByID(shop_id);
            if(shop_data == null) {
                return null;
            }

            var group = GetShopInfoGroupByCategory(shop_data.category);
            if(group == null) {
                return null;
            }

            return group.GetShopInfoByID(shop_id);
        }

        /// <summary>
        /// Returns null when the shop table has no row for the ID. Returns an empty list when the
        /// row exists but no group has its category. Otherwise returns the group's rewards, which
        /// also updates the counters.
        /// </summary>
        public List<RewardInfo> GetShopRewardListByShopID(int shop_id) {
            List<RewardInfo> reward_list = new List<RewardInfo>();
            var shop_data = GameTable<ShopTableDataManager>.instance.GetShopTableDataByID(shop_id);
            if(shop_data == null) {
                return null;
            }

            ShopInfoGroupImpl group = null;
            if(group_dict_.TryGetValue(shop_data.category, out group)) {
                reward_list.AddRange(group.GetShopRewardListByShopID(shop_id));
            }

            return reward_list;
        }

        #region Event Handler

        /// <summary>
        /// These pass group events on unchanged, keeping the group that raised them as the first
        /// argument.
        /// </summary>
        private void OnExpiredWaitBuyTimeReceive(ShopInfoGroup group, ShopInfo info) {
            if(onExpiredWaitBuyTime != null) {
                onExpiredWaitBuyTime(group, info);
            }
        }

        private void OnRestorePurchaseReceive(ShopInfoGroup group, ShopInfo info) {
            if(onRestorePurchase != null) {
                onRestorePurchase(group, info);
            }
        }

        private void OnBuyShopItemReceive(ShopInfoGroup group, ShopInfo info) {
            if(onBuyShopItemInGroup != null) {
                onBuyShopItemInGroup(group, info);
            }
        }
        #endregion

        #region Save & Load & Default Setting

        /// <summary>
        /// Returns null rather than an empty object when there are no groups. Keys use the enum's
        /// ToString, so a category named X is saved as group_category_X.
        /// </summary>
        public override LitJson.JsonData SaveToJsonData() {
            LitJson.JsonData jdata = null;

            if(0 < group_list_.Count) {
                jdata = new LitJson.JsonData();
                foreach(var group in group_list_) {
                    jdata[string.Format("group_category_{0}", group.category)] = group.SaveToJsonData();
                }
            }
                
            return jdata;
        }

        /// <summary>
        /// Each group that is missing from the JSON, or whose load fails, gets DefaultSetting on
        /// its own. Null input returns false without touching any group.
        /// </summary>
        public override bool LoadFromJsonData(LitJson.JsonData jdata) {
            if(jdata == null) {
                return false;
            }

            foreach(var group in group_list_) {
                string group_category_str = string.Format("group_category_{0}", group.category);
                if(!jdata.ContainsKey(group_category_str) || !group.LoadFromJsonData(jdata[group_category_str])) {
                    group.DefaultSetting();
                }
            }

            return true;
        }

        public override void DefaultSetting() {
            foreach(var group in group_list_) {
                group.DefaultSetting();
            }
        }
        #endregion
    }
}
