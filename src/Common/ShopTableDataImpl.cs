using UnityEngine;

namespace Common
{
    /// <summary>
    /// ショップテーブルデータ
    /// </summary>
    public class ShopTableDataImpl : ShopTableData
    {
        /// <summary>
        /// ショップID
        /// </summary>
        private int shop_id_ = 0;

        /// <summary>
        /// ショップID
        /// </summary>
        public int shopID
        {
            get { return this.shop_id_; }
            set { this.shop_id_ = value; }
        }

        /// <summary>
        /// カテゴリー
        /// </summary>
        private ShopCategory category_ = ShopCategory.Unknown;

        /// <summary>
        /// カテゴリー
        /// </summary>
        public ShopCategory category
        {
            get { return this.category_; }
            set { this.category_ = value; }
        }

        /// <summary>
        /// サブカテゴリー
        /// </summary>
        private string sub_category_ = string.Empty;

        /// <summary>
        /// サブカテゴリー
        /// </summary>
        public string subCategory
        {
            // Returned as stored. Unlike name and the descriptions, subCategory and tag are not
            // looked up in StringTable.
            get { return this.sub_category_; }
            set { this.sub_category_ = value; }
        }

        /// <summary>
        /// 表示可能かどうか
        /// </summary>
        private bool showable_ = true;

        /// <summary>
        /// 表示可能かどうか
        /// </summary>
        public bool isShowable
        {
            // Defaults to true, so an entry whose flag is never set is shown.
            get { return this.showable_; }
            set { this.showable_ = value; }
        }

        /// <summary>
        /// 購入可能かどうか
        /// </summary>
        private bool buyable_ = true;

        /// <summary>
        /// 購入可能かどうか
        /// </summary>
        public bool isBuyable
        {
            // Defaults to true, so an entry whose flag is never set can be bought.
            get { return this.buyable_; }
            set { this.buyable_ = value; }
        }

        /// <summary>
        /// 価格の種別
        /// </summary>
        private PriceType price_type_ = PriceType.Unknown;

        /// <summary>
        /// 価格の種別
        /// </summary>
        public PriceType priceType
        {
            get { return this.price_type_; }
            set { this.price_type_ = value; }
        }

        /// <summary>
        /// 価格
        /// </summary>
        private int price_ = 0;

        /// <summary>
        /// 価格
        /// </summary>
        public int price
        {
            get { return this.price_; }
            set { this.price_ = value; }
        }

        /// <summary>
        /// プロダクトID
        /// </summary>
        private string product_id_ = string.Empty;

        /// <summary>
        /// プロダクトID
        /// </summary>
        public string productID
        {
            get { return this.product_id_; }
            set { this.product_id_ = value; }
        }

        /// <summary>
        /// 限定種別
        /// </summary>
        private ShopLimitedSaleType limited_sale_type_ = ShopLimitedSaleType.Unknown;

        /// <summary>
        /// 限定種別
        /// </summary>
        public ShopLimitedSaleType limitedSaleType
        {
            get { return this.limited_sale_type_; }
            set { this.limited_sale_type_ = value; }
        }

        /// <summary>
        /// 限定数
        /// </summary>
        private int limited_sale_count_ = 0;

        /// <summary>
        /// 限定数
        /// </summary>
        public int limitedSaleCount
        {
            get { return this.limited_sale_count_; }
            set { this.limited_sale_count_ = value; }
        }

        /// <summary>
        /// 報酬ID
        /// </summary>
        private int reward_id_ = 0;

        /// <summary>
        /// 報酬ID
        /// </summary>
        public int rewardID
        {
            get { return this.reward_id_; }
            set { this.reward_id_ = value; }
        }

        /// <summary>
        /// 報酬の数
        /// </summary>
        private int reward_count_ = 0;

        /// <summary>
        /// 報酬の数
        /// </summary>
        public int rewardCount
        {
            get { return this.reward_count_; }
            set { this.reward_count_ = value; }
        }

        /// <summary>
        /// タグ
        /// </summary>
        private string tag_ = string.Empty;

        /// <summary>
        /// タグ
        /// </summary>
        public string tag
        {
            get { return this.tag_; }
            set { this.tag_ = value; }
        }

        /// <summary>
        /// ショップ名
        /// </summary>
        private string name_ = string.Empty;

        /// <summary>
        /// ショップ名
        /// </summary>
        public string name
        {
            // Holds a string table key, and the text is looked up on every read. The setter stores
            // the value unchanged, null included.
            get { return StringTable.Get(this.name_); }
            set { this.name_ = value; }
        }

        /// <summary>
        /// ショップの短説明
        /// </summary>
        private string short_description_ = string.Empty;

        /// <summary>
        /// ショップの短説明
        /// </summary>
        public string shortDescription
        {
            get { return StringTable.Get(this.short_description_); }
            set { this.short_description_ = value; }
        }

        /// <summary>
        /// ショップの説明
        /// </summary>
        private string description_ = string.Empty;

        /// <summary>
        /// ショップの説明
        /// </summary>
        public string description
        {
            get { return StringTable.Get(this.description_); }
            set { this.description_ = value; }
        }

        /// <summary>
        /// ショップのアイコンのパス
        /// </summary>
        private string icon_path_ = string.Empty;

        /// <summary>
        /// ショップのアイコンのパス
        /// </summary>
        public string iconPath
        {
            // iconTexture reads this only until a texture is loaded, so changing it later does not
            // swap a texture already held.
            get { return this.icon_path_; }
            set { this.icon_path_ = value; }
        }
        
        /// <summary>
        /// アイコンのテクスチャ
        /// </summary>
        private Texture icon_texture_ = null;

        /// <summary>
        /// アイコンのテクスチャ
        /// </summary>
        public Texture iconTexture
        {
            get
            {
                // The texture is loaded once and reused. A null result is not kept, so the next
                // read tries again. A texture destroyed by Unity compares equal to null, so it is
                // loaded again.
                if (null == icon_texture_)
                {
                    icon_texture_ = GameIconAssetData.instance.GetGameIconByPath(icon_path_);   // アニメーションを継続させるために、Instantiateは行わない
                }
                return icon_texture_;
            }
        }
    }
}
