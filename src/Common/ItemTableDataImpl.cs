/*
 * Base for every item row type: it stores the fields that all items share and leaves the inventory
 * tab to each subclass through the abstract itemInventoryType. Name and description are stored as
 * string-table keys and resolved on each read, and the icon texture is loaded lazily from its path
 * and then cached.
 */
using UnityEngine;
using Utility;

namespace Common
{
	//----------------------------------------------------------------------------------------
	//!  アイテムテーブルデータインターフェース実装クラス
	//*-------------------------------------------------------------------------------------
	public abstract class ItemTableDataImpl : ItemTableData
	{
		protected ItemTableDataImpl() { }

		// インベントリーでどのタイプに分類されるか
		public abstract ItemInventoryType itemInventoryType { get; }

		//! アイテムID
		public int itemID {
			get {
				return item_id_;
			}
			set {
				item_id_ = value;
			}
		}

		//! アイテム種別
		public ItemType itemType {
			get {
				return type_;
			}
			set {
				type_ = value;
			}
		}

		//! 売却価格タイプ
		public CurrencyType salePriceType {
			get {
				return sale_price_type_;
			}
			set {
				sale_price_type_ = value;
			}
		}

		//! 売却価格
		public int salePrice {
			get {
				return sale_price_;
			}
			set {
				sale_price_ = value;
			}
		}

		//! 最大同時所持数
		public int maxOverlapCount {
			get {
				return max_overlap_count_;
			}
			set {
				max_overlap_count_ = value;
			}
		}

		//! 重複可能か
		public bool isOverlapable {
			get {
				// The default maximum of 1 makes an item non-stackable; a maximum of 2 or more
				// makes it stackable.
				return 1 < maxOverlapCount;
			}
		}

		//! アイテム名
		public string name {
			get {
				// StringTable.Get runs on every read, so the stored key is never replaced by the
				// resolved text.
				return StringTable.Get(name_);
			}
			set {
				name_ = (null != value)? value: string.Empty;
			}
		}

		//! アイテム説明
		public string description {
			get {
				return StringTable.Get(description_);
			}
			set {
				description_ = (null != value)? value: string.Empty;
			}
		}

		//! アイコンのパス
		public string iconPath {
			get {
				return icon_path_;
			}
			set {
				icon_path_ = (null != value)? value: string.Empty;
			}
		}

		//! アイコンのテクスチャー
		public Texture iconTexture {
			get {
				// Loaded from the icon asset data on the first read and then cached, so a changed
				// iconPath is not reloaded while a texture is held; a null result is retried on
				// the next read.
				if( null == icon_texture_ && false == string.IsNullOrEmpty( icon_path_ ) ) {
					icon_texture_ = GameAssetData<GameIconAssetData>.instance.GetGameIconByPath( icon_path_ );
				}
				return icon_texture_;
			}
		}

		// データメンバ
		private int item_id_ = 0;
		private ItemType type_ = ItemType.Unknown;
		private CurrencyType sale_price_type_ = CurrencyType.Unknown; // 例 ゴールド
		private int sale_price_ = 0;
		private int max_overlap_count_ = 1;
		private string name_ = string.Empty;
		private string description_ = string.Empty;
		private string icon_path_ = string.Empty;
		private Texture icon_texture_ = null;
	}
}
