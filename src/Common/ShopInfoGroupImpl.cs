/*
 * Holds the shop entries of one ShopCategory. Init reads that category's rows from the shop table
 * and builds one ShopInfoImpl per row, using an annuity subtype for Annuity rows. Each entry is
 * indexed three ways: in table order, by shop ID, and by sub-category. Entry events for an expired
 * wait time and a restored purchase are re-raised with this group attached, and a purchase through
 * GetShopRewardListByShopID raises onBuyShopItem. The category must be set before Init, and UnInit
 * must run before a second Init, because info_dict_.Add throws on a repeated shop ID.
 */
using System;
using System.Collections.Generic;

namespace Common {
    public class ShopInfoGroupImpl : ShopInfoGroup {
        public delegate void OnExpiredWaitBuyTime(ShopInfoGroup group, ShopInfo info);
        public delegate void OnRestorePurchase(ShopInfoGroup group, ShopInfo info);
        public delegate void OnBuyShopItem(ShopInfoGroup group, ShopInfo info);

        /// <summary>
        /// Last sub-category list fetched by the two sub-category accessors. It is the same list
        /// object stored in category_dict_, and it is recognised by its first entry's subCategory.
        /// Reading index 0 is safe because every list in category_dict_ holds at least one entry.
        /// </summary>
        private List<ShopInfoImpl> cached_info_list_ = null;

        private ShopCategory category_ = ShopCategory.Unknown;
        /// <summary>
        /// Table order; used for index access, per-frame updates and saving.
        /// </summary>
        private List<ShopInfoImpl> info_list_ = new List<ShopInfoImpl>();
        /// <summary>
        /// Keyed by shop ID; a repeated ID in the table makes Init throw.
        /// </summary>
        private Dictionary<int, ShopInfoImpl> info_dict_ = new Dictionary<int, ShopInfoImpl>();
        /// <summary>
        /// A list is created only at the moment an entry is added to it, so none of these lists is
        /// ever empty.
        /// </summary>
        private Dictionary<string, List<ShopInfoImpl>> category_dict_
            = new Dictionary<string, List<ShopInfoImpl>>();

        public event OnExpiredWaitBuyTime onExpiredWaitBuyTime = null;
        public event OnRestorePurchase onRestorePurchase = null;
        public event OnBuyShopItem onBuyShopItem = null;

        public ShopCategory category {
            get { return category_; }
            set { category_ = value; }
        }

        /// <summary>
        /// Loops by index up to the table's count for category_. Null rows are skipped, so the
        /// entry count can be lower than the table count.
        /// </summary>
        public void Init() {
            for(int i = 0; i < GameTable<ShopTableDataManager>.instance.GetCountOfCategoryShopTableData(category_); ++i) {
                ShopTableData shop_data = GameTable<ShopTableDataManager>.instance.GetCategoryShopTableDataByIndex(category_, i);
                if(shop_data == null) {
                    continue;
                }

                var shop_info = CreateShopInfoImpl(shop_data);
                shop_info.shopID = shop_data.shopID;
                // Handlers are attached before the entry's own Init, so an event raised during
                // Init already reaches this group.
                shop_info.onExpiredWaitBuyTime += OnExpiredWaitBuyTimeReceive;
                shop_info.onRestorePurchase += OnRestorePurchaseReceive;
                shop_info.Init();

                List<ShopInfoImpl> category_info_list = null;
                // subCategory is read after shop_info.Init, so grouping uses whatever the entry
                // reports once it is initialised.
                if(!category_dict_.TryGetValue(shop_info.subCategory, out category_info_list)) {
                    category_info_list = new List<ShopInfoImpl>();
                    category_dict_.Add(shop_info.subCategory, category_info_list);
                }
                
                category_info_list.Add(shop_info);
                info_list_.Add(shop_info);
                info_dict_.Add(shop_info.shopID, shop_info);
            }
        }

        /// <summary>
        /// Detaches the entry handlers so removed entries no longer call into this group, then
        /// empties every index. Clearing cached_info_list_ also empties the list object it shares
        /// with category_dict_.
        /// </summary>
        public void UnInit() {
            foreach(var info in info_list_) {
                info.UnInit();
                info.onExpiredWaitBuyTime -= OnExpiredWaitBuyTimeReceive;
                info.onRestorePurchase -= OnRestorePurchaseReceive;
            }

            info_list_.Clear();
            info_dict_.Clear();
            category_dict_.Clear();

            if(cached_info_list_ != null) {
                cached_info_list_.Clear();
                cached_info_list_ = null;
            }
        }

        public void MoveFrame() {
            foreach(var info in info_list_) {
                info.MoveFrame();
            }
        }

        public int GetCountOfShopInfo() {
            return info_list_.Count;
        }

        /// <summary>
        /// An index at or past the count returns null.
        /// </summary>
        public ShopInfo GetShopInfoByIndex(int index) {
            if(index < info_list_.Count) {
                return info_list_[index];
            }

            return null;
        }

        public ShopInfo GetShopInfoByID(int shop_id) {
            ShopInfoImpl shop_info = null;
            if(info_dict_.TryGetValue(shop_id, out shop_info)) {
                return shop_info;
            }

            return null;
        }

        /// <summary>
        /// Returns null both when the ID is missing and when the entry is not a T. For example,
        /// asking for AnnuityShopInfoImpl on a plain ShopInfoImpl gives null.
        /// </summary>
        public T GetShopInfoByID<T>(int shop_id) where T : class {
            ShopInfoImpl shop_info = null;
            if(info_dict_.TryGetValue(shop_id, out shop_info)) {
                return shop_info as T;
            }

            return null;
        }

        /// <summary>
        /// Returns a new list of the keys, so callers can change it without affecting the
        /// dictionary.
        /// </summary>
        public List<string> GetShopSubCategoryList() {
            return new List<string>(category_dict_.Keys);
        }

        /// <summary>
        /// Reuses the cached list when its first entry's subCategory matches. Otherwise TryGetValue
        /// refills the cache; on a miss it sets the cache to null and the method returns 0. Calling
        /// with "A" twice in a row skips the dictionary lookup the second time.
        /// </summary>
        public int GetCountOfSubCategoryShopInfo(string sub_category) {
            if(cached_info_list_ == null || cached_info_list_[0].subCategory != sub_category) {
                if(!category_dict_.TryGetValue(sub_category, out cached_info_list_)) {
                    return 0;
                }
            }

            return cached_info_list_.Count;
        }

        /// <summary>
        /// Shares the cache with GetCountOfSubCategoryShopInfo, so a count-then-index loop over one
        /// sub-category does a single dictionary lookup.
        /// </summary>
        public ShopInfo GetShopInfoBySubCategoryAndIndex(string sub_category, int index) {
            if(cached_info_list_ == null || cached_info_list_[0].subCategory != sub_category) {
                if(!category_dict_.TryGetValue(sub_category, out cached_info_list_)) {
                    return null;
                }
            }

            if(index < cached_info_list_.Count) {
                return cached_info_list_[index];
            }

            return null;
        }

        /// <summary>
        /// Applies a purchase. It increments both purchaseCount and buyCount, calls
        /// SettingWaitFinishTime, grants the row's reward through RewardInfoManager (sending mail
        /// when an item can't be created), and then raises onBuyShopItem. An unknown ID returns an
        /// empty list and changes nothing.
        /// </summary>
        public List<RewardInfo> GetShopRewardListByShopID(int shop_id) {
            List<RewardInfo> reward_list = new List<RewardInfo>();
            ShopInfoImpl shop_info = null;
            if(info_dict_.TryGetValue(shop_id, out shop_info)) {
                ++shop_info.purchaseCount;
                ++shop_info.buyCount;
                shop_info.SettingWaitFinishTime();

                reward_list.AddRange(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID(
                    RewardType.Shop,
                    shop_info.shopTableData.rewardID,
                    shop_info.shopTableData.rewardCount,
                    GainRewardOption.SendMailIfCantCreateItem
                ));

                if(onBuyShopItem != null) {
                    onBuyShopItem(this, shop_info);
                }
            }

            return reward_list;
        }

        public bool HasGainable() {
            return info_list_.Exists(v => { return v.HasGainable(); });
        }

        public bool HasGainableBySubCategory(string sub_category) {
            List<ShopInfoImpl> category_info_list = null;
            if(category_dict_.TryGetValue(sub_category, out category_info_list)) {
                return category_info_list.Exists(v => { return v.HasGainable(); });
            }

            return false;
        }

        /// <summary>
        /// Chooses the entry type from the row's own category, not the group's. Only Annuity gets
        /// AnnuityShopInfoImpl; every other category gets the base type.
        /// </summary>
        public ShopInfoImpl CreateShopInfoImpl(ShopTableData shop_data) {
            if(shop_data == null) {
                return null;
            }

            ShopInfoImpl shop_info = null;
            switch(shop_data.category) {
                case ShopCategory.Annuity: {
                    shop_info = new AnnuityShopInfoImpl();
                } break;

                default: {
                    shop_info = new ShopInfoImpl();
                } break;
            }

            return shop_info;
        }

        #region Shop Info Impl Event Handler

        /// <summary>
        /// Re-raises an entry's event with this group as the first argument, so subscribers can
        /// tell which group the entry belongs to.
        /// </summary>
        public void OnExpiredWaitBuyTimeReceive(ShopInfo info) {
            if(onExpiredWaitBuyTime != null) {
                onExpiredWaitBuyTime(this, info);
            }
        }

        public void OnRestorePurchaseReceive(ShopInfo info) {
            if(onRestorePurchase != null) {
                onRestorePurchase(this, info);
            }
        }
        #endregion

        #region Save & Load & Default Setting

        /// <summary>
        /// Writes the category name, then one child object per entry under shop_id_N; for example,
        /// shop ID 7 is stored under shop_id_7.
        /// </summary>
        public LitJson.JsonData SaveToJsonData() {
            var jdata = new LitJson.JsonData();

            jdata["category"] = category_.ToString();
            foreach(var info in info_list_) {
                jdata[string.Format("shop_id_{0}", info.shopID)] = info.SaveToJsonData();
            }

            return jdata;
        }

        /// <summary>
        /// A missing or failed entry falls back to DefaultSetting on its own, so one bad entry
        /// doesn't reset the rest. Keys in the JSON that match no entry are ignored, and the saved
        /// category value is not read. Returns false only for null input.
        /// </summary>
        public bool LoadFromJsonData(LitJson.JsonData jdata) {
            if(jdata == null) {
                return false;
            }

            foreach(var info in info_list_) {
                var shop_id_str = string.Format("shop_id_{0}", info.shopID);
                if(!jdata.ContainsKey(shop_id_str) || !info.LoadFromJsonData(jdata[shop_id_str])) {
                    info.DefaultSetting();
                }
            }

            return true;
        }

        public void DefaultSetting() {
            foreach(var info in info_list_) {
                info.DefaultSetting();
            }
        }
        #endregion
    }
}
