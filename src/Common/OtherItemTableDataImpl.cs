namespace Common
{
    /// <summary>
    /// その他アイテムテーブルデータ実装.
    /// </summary>
    public class OtherItemTableDataImpl : ItemTableDataImpl, OtherItemTableData
    {
        /// <summary>
        /// その他アイテムのタイプ.
        /// </summary>
        private OtherItemType other_item_type_ = OtherItemType.Unknown;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public OtherItemTableDataImpl()
        {

        }

        /// <summary>
        /// アイテムの種別を返却.
        /// </summary>
        public override ItemInventoryType itemInventoryType { get { return ItemInventoryType.Unknown; } }

        /// <summary>
        /// その他アイテムタイプ.
        /// </summary>
        public OtherItemType otherItemType { get { return this.other_item_type_; } set { this.other_item_type_ = value; } }
    }
}
