/*
 * Loads item definitions from XML into in-memory collections and answers lookups on them.
 * ParseItem receives each XML element with an index for which of the five item tables it came
 * from. It hands the element to a builder for that kind, which reads attributes, fills a concrete
 * data object and appends it to the kind's own list; ParseItem then records the object in the ID
 * dictionary and the overall list. Queries only read these collections: ID lookups use the
 * dictionary, count and index use the overall list, and type searches scan the per-kind lists.
 */
using System.Collections.Generic;
using System.Xml;
using Utility;

namespace Common
{
    /// <summary>
    /// アイテムテーブルデータマネージャー実装.
    /// </summary>
    public class ItemTableDataManagerImpl : GameTable<ItemTableDataManager>, ItemTableDataManager
    {
        /// <summary>
        /// 全データのリスト.
        /// </summary>
        private List<ItemTableDataImpl> data_list_ = new List<ItemTableDataImpl>();

        /// <summary>
        /// 全データのディクショナリ.
        /// </summary>
        private Dictionary<int, ItemTableDataImpl> data_dict_ = new Dictionary<int, ItemTableDataImpl>();

        /// <summary>
        /// 装備アイテムデータのリスト.
        /// </summary>
        private List<EquipmentItemTableDataImpl> equipment_item_data_list_ = new List<EquipmentItemTableDataImpl>();

        /// <summary>
        /// 合成アイテムデータのリスト.
        /// </summary>
        private List<CombinableItemTableDataImpl> combinable_item_data_list_ = new List<CombinableItemTableDataImpl>();

        /// <summary>
        /// 消費アイテムデータのリスト.
        /// </summary>
        private List<ConsumableItemTableDataImpl> consumable_item_data_list_ = new List<ConsumableItemTableDataImpl>();

        /// <summary>
        /// ジェムアイテムデータのリスト.
        /// </summary>
        private List<GemItemTableDataImpl> gem_item_data_list_ = new List<GemItemTableDataImpl>();

        /// <summary>
        /// その他アイテムデータのリスト.
        /// </summary>
        private List<OtherItemTableDataImpl> other_item_data_list_ = new List<OtherItemTableDataImpl>();

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ItemTableDataManagerImpl()
        {

        }

        /// <summary>
        /// テーブルタイプ配列を返却.
        /// </summary>
        public override GameTableType[] types
        {
            // A new array is built on every access, so callers cannot change the manager's copy
            // through the returned array.
            get
            {
                // The order here matches the case numbers in ParseItem (0 equipment through 4
                // other), so reordering one without the other sends elements to the wrong builder.
                return new GameTableType[]
                {
                    GameTableType.EquipmentItem,
                    GameTableType.CombinableItem,
                    GameTableType.ConsumableItem,
                    GameTableType.GemItem,
                    GameTableType.OtherItem
                };
            }
        }


        /// <summary>
        /// アイテムデータの数を返す.
        /// </summary>
        public int GetCountOfItemTableData()
        {
            // The count covers every kind together, because ParseItem appends all successfully
            // built items to this one list.
            return this.data_list_.Count;
        }

        /// <summary>
        /// アイテムデータを取得.
        /// </summary>
        /// <param name="index">対象のインデックス</param>
        public ItemTableData GetItemTableDataByIndex( int index )
        {
            // Stays null when the index is past the end of the list.
            ItemTableData r = null;

            // Only the upper bound is checked, so with three items loaded index 3 returns null
            // instead of throwing.
            if( index < this.data_list_.Count )
            {
                // Indices follow parse order across all tables, so equipment entries come first if
                // the equipment table is read first.
                r = this.data_list_[ index ];
            }

            return r;
        }

        /// <summary>
        /// アイテムデータを取得.
        /// </summary>
        /// <param name="id">対象のアイテムID</param>
        public ItemTableData GetItemTableDataByID( int id )
        {
            // Null is returned for IDs that were never parsed.
            ItemTableData r = null;

            ItemTableDataImpl itemTableData_ = null;
            // TryGetValue avoids the exception the dictionary indexer would throw for an unknown
            // ID.
            if( this.data_dict_.TryGetValue( id, out itemTableData_ ) == true )
            {
                r = itemTableData_;
            }

            return r;
        }

        /// <summary>
        /// アイテムデータの取得.
        /// </summary>
        /// <param name="id">対象ID</param>
        public T GetItemTableDataByID<T>( int id ) where T : class
        {
            // The as cast gives null both when the ID is unknown and when the item is not of type
            // T, so a null result does not tell the two apart.
            return GetItemTableDataByID( id ) as T;
        }

        /// <summary>
        /// 合成アイテムIDリスト取得.
        /// </summary>
        /// <param name="combinable_type">合成アイテムタイプ</param>
        public List<int> GetCombinableItemIDListByType( CombinableItemType combinable_type )
        {
            // A fresh list is built per call, so an unmatched type gives an empty list, never
            // null.
            List<int> return_list = new List<int>();

            // Only combinable items are scanned; other kinds never appear in the result even if
            // their IDs match.
            foreach( CombinableItemTableDataImpl value in this.combinable_item_data_list_ )
            {
                if( value.combinableType == combinable_type )
                {
                    // IDs are added in parse order, so the result keeps the order of the XML.
                    return_list.Add( value.itemID );
                }
            }

            return return_list;
        }

        /// <summary>
        /// 指定タイプの最初の消費アイテムIDを取得.
        /// </summary>
        /// <param name="consumable_type">消費アイテムのタイプ</param>
        public int GetConsumableItemIDOfFirstByType( ConsumableItemType consumable_type )
        {
            // Find returns the first match in parse order, so when several consumables share a
            // type only the earliest one in the table is used.
            ConsumableItemTableDataImpl result = this.consumable_item_data_list_.Find( v => v.consumableType == consumable_type );

            // 0 stands for no match, so callers compare the result with 0 to tell if a consumable
            // of this type exists.
            return result == null ? 0 : result.itemID;
        }

        /// <summary>
        /// 指定タイプの最初のその他アイテムIDを取得.
        /// </summary>
        /// <param name="other_type">その他アイテムのタイプ</param>
        public int GetOtherItemIDOfFirstByType( OtherItemType other_type )
        {
            // Same first-match rule as the consumable search: the earliest other item of this type
            // in parse order wins.
            OtherItemTableDataImpl result = this.other_item_data_list_.Find( v => v.otherItemType == other_type );

            // 0 is returned when no other item has this type.
            return result == null ? 0 : result.itemID;
        }

        /// <summary>
        /// アイテム情報取得.
        /// </summary>
        /// <param name="id">アイテムID</param>
        /// <typeparam name="T">テーブルデータ型</typeparam>
        public T GetItemInfoByID<T>( int id ) where T : class
        {
            ItemTableDataImpl result = null;
            // Reads the ID dictionary directly and casts, giving the same result as the generic
            // GetItemTableDataByID.
            if( this.data_dict_.TryGetValue( id, out result ) == true )
            {
                // Gives null if the item exists but is not a T.
                return result as T;
            }
            return null;
        }

        /// <summary>
        /// 指定されたタイプのアイテムIDリストを取得.
        /// </summary>
        /// <param name="item_type">取得対象のアイテムタイプ</param>
        public List<int> GetItemIDListByItemType( ItemType item_type )
        {
            // Each kind maps to its own per-kind list, so the IDs come back in the XML order of
            // that table only.
            switch( item_type )
            {
                case ItemType.Equipment:  return this.equipment_item_data_list_.ToIDList();
                case ItemType.Combinable: return this.combinable_item_data_list_.ToIDList();
                case ItemType.Consumable: return this.consumable_item_data_list_.ToIDList();
                case ItemType.Gem:        return this.gem_item_data_list_.ToIDList();
                case ItemType.Other:      return this.other_item_data_list_.ToIDList();
            }

            // Any ItemType with no case above, such as an unknown value, gives an empty list
            // instead of null.
            return new List<int>();
        }

        /// <summary>
        /// 指定されたアイテムIDが無効かどうか判定.
        /// </summary>
        /// <param name="item_id">判定対象のアイテムID</param>
        /// <returns>無効：true</returns>
        public bool IsInvalidItemID( int item_id )
        {
            // Before any table is parsed the dictionary is empty, so every ID counts as invalid.
            return ( this.data_dict_.ContainsKey( item_id ) == false );
        }

        /// <summary>
        /// アイテムテーブルのデータをパースして生成する.
        /// </summary>
        /// <param name="index">tables[]のインデックス</param>
        /// <param name="reader">XmlReader</param>
        public override void ParseItem( int index, XmlReader reader )
        {
            // Stays null for an index outside 0 to 4, and then nothing is recorded.
            ItemTableDataImpl item_data = null;

            // The index is the position in the table list, matching the order returned by types.
            switch( index )
            {
                case 0: item_data = this.CreateEquipmentItemData( reader ); break;
                case 1: item_data = this.CreateCombinableItemData( reader ); break;
                case 2: item_data = this.CreateConsumableItemData( reader ); break;
                case 3: item_data = this.CreateGemItem( reader ); break;
                case 4: item_data = this.CreateOtherItem( reader ); break;
            }

            // Each builder has already added the item to its per-kind list before this point.
            if( item_data != null )
            {
                // Dictionary.Add throws on a repeated item ID; the per-kind list already holds the
                // new entry by then, but the overall list does not, because it is appended after
                // this line.
                this.data_dict_.Add( item_data.itemID, item_data );
                // List order is parse order, which GetItemTableDataByIndex exposes as the index.
                this.data_list_.Add( item_data );
            }
        }

        /// <summary>
        /// 装備アイテムのデータを生成.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        private ItemTableDataImpl CreateEquipmentItemData( XmlReader reader )
        {
            // タグから値を取得.
            string item_id_string = reader.GetAttribute( "item_id" );
            // XmlReader.GetAttribute returns null for an attribute the element lacks, and these
            // strings are passed to the conversions as they are.
            string equipment_type_string = reader.GetAttribute( "equipment_item_type" );
            string name = reader.GetAttribute( "name" );
            string description = reader.GetAttribute( "description" );
            string icon_path = reader.GetAttribute( "icon_path" );
            string model_path = reader.GetAttribute( "model_path" );
            string model_path2 = reader.GetAttribute( "model_path2" );
            // The XML attribute is selling_price; it feeds salePrice below.
            string coin_string = reader.GetAttribute( "selling_price" );
            string rarity_string = reader.GetAttribute( "rarity" );
            string grade_string = reader.GetAttribute( "grade" );
            string max_slot_string = reader.GetAttribute( "max_slot" );
            // The *_table_id attributes are IDs into other tables and are kept as plain numbers
            // here.
            string slot_table_id_string = reader.GetAttribute( "slot_table_id" );
            string level_table_id_string = reader.GetAttribute( "level_table_id" );
            string enhance_level_table_id_string = reader.GetAttribute( "enhance_level_table_id" );
            string sub_ability_table_id_string = reader.GetAttribute( "sub_ability_table_id" );
            string property_level_table_id_string = reader.GetAttribute( "property_level_table_id" );
            string limitbreak_level_table_id_string = reader.GetAttribute( "limitbreak_level_table_id" );
            string set_ability_table_id_string = reader.GetAttribute( "set_ability_table_id" );
            string max_level_string = reader.GetAttribute( "max_level" );
            string max_enhance_string = reader.GetAttribute( "max_enhance" );
            string elevation_item_id_string = reader.GetAttribute( "elevation_item_id" );
            string elevation_price_string = reader.GetAttribute( "elevation_price" );
            string elevation_material_item_count_string = reader.GetAttribute( "elevation_material_item_count" );
            string combine_price_string = reader.GetAttribute( "combine_price" );
            string combine_reward_table_id_string = reader.GetAttribute( "combine_reward_table_id" );
            // The four probability attributes are read as floats below, unlike the rest, which are
            // integers.
            string property_material_prob_string = reader.GetAttribute( "property_material_prob" );
            string property_material_failure_bonus_prob_string = reader.GetAttribute( "property_material_failure_bonus_prob" );
            string limitbreak_material_prob_string = reader.GetAttribute( "limitbreak_material_prob" );
            string limitbreak_material_failure_bonus_prob_string = reader.GetAttribute( "limitbreak_material_failure_bonus_prob" );

            // 型に合わせて変換.
            var data = new EquipmentItemTableDataImpl();
            // The item ID is the dictionary key that ParseItem uses, so it must be unique across
            // all five tables.
            data.itemID = item_id_string.ToInt();
            data.itemType = ItemType.Equipment;
            // The equipment type comes from its own string conversion instead of an integer parse.
            data.equipmentType = equipment_type_string.ToEquipmentItemType();
            data.name = name;
            data.description = description;
            data.iconPath = icon_path;
            data.modelPath = model_path;
            data.modelPath2 = model_path2;
            // The currency is fixed to Coin in code; the XML supplies only the amount.
            data.salePriceType = CurrencyType.Coin;
            data.salePrice = coin_string.ToInt();
            data.rarity = rarity_string.ToInt();
            data.grade = grade_string.ToInt();
            data.maxSlot = max_slot_string.ToInt();
            data.slotDataID = slot_table_id_string.ToInt();
            data.levelDataID = level_table_id_string.ToInt();
            data.enhanceLevelDataID = enhance_level_table_id_string.ToInt();
            data.subAbilityDataID = sub_ability_table_id_string.ToInt();
            data.propertyLevelDataID = property_level_table_id_string.ToInt();
            data.limitbreakLevelDataID = limitbreak_level_table_id_string.ToInt();
            data.setAbilityDataID = set_ability_table_id_string.ToInt();
            data.maxLevel = max_level_string.ToInt();
            data.maxEnhanceLevel = max_enhance_string.ToInt();
            data.elevationItemID = elevation_item_id_string.ToInt();
            // Elevation and combine costs are likewise always priced in Coin.
            data.elevationPriceType = CurrencyType.Coin;
            data.elevationPrice = elevation_price_string.ToInt();
            data.elevationMaterialItemCount = elevation_material_item_count_string.ToInt();
            data.combinePriceType = CurrencyType.Coin;
            data.combinePrice = combine_price_string.ToInt();
            data.combineRewardDataID = combine_reward_table_id_string.ToInt();
            data.propertyMaterialProb = property_material_prob_string.ToFloat();
            data.propertyMaterialFailureBonusProb = property_material_failure_bonus_prob_string.ToFloat();
            data.limitbreakMaterialProb = limitbreak_material_prob_string.ToFloat();
            data.limitbreakMaterialFailureBonusProb = limitbreak_material_failure_bonus_prob_string.ToFloat();

            // 装備アイテムのリストに追加.
            this.equipment_item_data_list_.Add( data );
            // A set ability ID of 0 means the equipment belongs to no set and is not registered.
            if( data.setAbilityDataID != 0 )
            {
                ( GameTable<ItemSetAbilityTableDataManager>.instance ).AddEquipmentItemDataToSetAbilityData( data.setAbilityDataID, data );
            }

            // Returned to ParseItem, which adds it to the shared dictionary and list.
            return data;
        }

        /// <summary>
        /// 合成アイテムのデータを生成.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        private ItemTableDataImpl CreateCombinableItemData( XmlReader reader )
        {
            // タグから値を取得.
            string item_id = reader.GetAttribute( "item_id" );
            string combinable_item_type = reader.GetAttribute( "combinable_item_type" );
            string name = reader.GetAttribute( "name" );
            string description = reader.GetAttribute( "description" );
            string icon_path = reader.GetAttribute( "icon_path" );
            string selling_price = reader.GetAttribute( "selling_price" );
            // The XML attribute is max_overlap; it becomes maxOverlapCount below.
            string max_overlap_count = reader.GetAttribute( "max_overlap" );
            string grade = reader.GetAttribute( "grade" );
            string material_gain_exp = reader.GetAttribute( "material_gain_exp" );
            string material_use_price = reader.GetAttribute( "material_use_price" );
            // Three enhance ratio attributes, one for each enhance level from 1 to 3.
            string enhance_1_ratio = reader.GetAttribute( "enhance_1_ratio" );
            string enhance_2_ratio = reader.GetAttribute( "enhance_2_ratio" );
            string enhance_3_ratio = reader.GetAttribute( "enhance_3_ratio" );
            string property_material_prob = reader.GetAttribute( "property_material_prob" );
            string property_material_failure_bonus_prob = reader.GetAttribute( "property_material_failure_bonus_prob" );
            string limitbreak_material_prob = reader.GetAttribute( "limitbreak_material_prob" );
            string limitbreak_material_failure_bonus_prob = reader.GetAttribute( "limitbreak_material_failure_bonus_prob" );

            // 型に合わせて変換.
            var data = new CombinableItemTableDataImpl();
            data.itemID = item_id.ToInt();
            data.itemType = ItemType.Combinable;
            // The combinable type set here is what GetCombinableItemIDListByType compares against.
            data.combinableType = combinable_item_type.ToCombinableItemType();
            data.name = name;
            data.description = description;
            data.iconPath = icon_path;
            data.salePriceType = CurrencyType.Coin;
            data.salePrice = selling_price.ToInt();
            data.maxOverlapCount = max_overlap_count.ToInt();
            data.grade = grade.ToInt();
            data.materialGainExp = material_gain_exp.ToInt();
            // Using a combinable item as material is always charged in Coin.
            data.materialUsePriceType = CurrencyType.Coin;
            data.materialUsePrice = material_use_price.ToInt();
            data.propertyMaterialProb = property_material_prob.ToFloat();
            data.propertyMaterialFailureBonusProb = property_material_failure_bonus_prob.ToFloat();
            data.limitbreakMaterialProb = limitbreak_material_prob.ToFloat();
            data.limitbreakMaterialFailureBonusProb = limitbreak_material_failure_bonus_prob.ToFloat();
            // Each ratio is paired with its enhance level: ratios 70, 20 and 10 in the XML become
            // the pairs (70, 1), (20, 2) and (10, 3).
            data.SetEnhanceLevelProb(
                new List<Tuple<int, int>>()
                {
                    new Tuple<int, int>( enhance_1_ratio.ToInt(), 1 ),
                    new Tuple<int, int>( enhance_2_ratio.ToInt(), 2 ),
                    new Tuple<int, int>( enhance_3_ratio.ToInt(), 3 ),
                }
            );

            // 合成アイテムのリストに追加.
            this.combinable_item_data_list_.Add( data );

            // The object is returned after being added to the combinable list, so it is in both
            // the per-kind list and, after ParseItem, the dictionary.
            return data;
        }

        /// <summary>
        /// 消費アイテムのデータを生成.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        private ItemTableDataImpl CreateConsumableItemData( XmlReader reader )
        {
            // タグから値を取得.
            string item_id = reader.GetAttribute( "item_id" );
            string consumable_item_type = reader.GetAttribute( "consumable_item_type" );
            string name = reader.GetAttribute( "name" );
            string description = reader.GetAttribute( "description" );
            string icon_path = reader.GetAttribute( "icon_path" );
            string selling_price = reader.GetAttribute( "selling_price" );
            string max_overlap_count = reader.GetAttribute( "max_overlap" );
            // The attribute is named cooltime, with no underscore, unlike the other attribute
            // names.
            string cool_time = reader.GetAttribute( "cooltime" );
            // This value attribute is parsed as a float into rate.
            string value = reader.GetAttribute( "value" );

            // 型に合わせて変換.
            var data = new ConsumableItemTableDataImpl();
            data.itemID = item_id.ToInt();
            data.itemType = ItemType.Consumable;
            // The consumable type set here is what GetConsumableItemIDOfFirstByType searches for.
            data.consumableType = consumable_item_type.ToConsumableItemType();
            data.name = name;
            data.description = description;
            data.iconPath = icon_path;
            data.salePriceType = CurrencyType.Coin;
            data.salePrice = selling_price.ToInt();
            data.maxOverlapCount = max_overlap_count.ToInt();
            // The cool time is kept as an integer.
            data.coolTime = cool_time.ToInt();
            data.rate = value.ToFloat();

            // 消費アイテムのリストに追加.
            this.consumable_item_data_list_.Add( data );

            // Returned to ParseItem for the shared dictionary and list.
            return data;
        }

        /// <summary>
        /// ジェムアイテムのデータを生成.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        private ItemTableDataImpl CreateGemItem( XmlReader reader )
        {
            // タグから値を取得.
            string item_id_string = reader.GetAttribute( "item_id" );
            string gem_item_type = reader.GetAttribute( "gem_item_type" );
            string name_string = reader.GetAttribute( "name" );
            string description_string = reader.GetAttribute( "description" );
            string icon_path_string = reader.GetAttribute( "icon_path" );
            string sale_price_string = reader.GetAttribute( "selling_price" );
            string rarity_string = reader.GetAttribute( "rarity" );
            string grade_string = reader.GetAttribute( "grade" );
            string level_table_id_string = reader.GetAttribute( "level_table_id" );
            string sub_ability_table_id_string = reader.GetAttribute( "sub_ability_table_id" );
            string max_level_string = reader.GetAttribute( "max_level" );
            // The gem table has its own extraction price, which no other kind reads.
            string extraction_price_string = reader.GetAttribute( "extraction_price" );
            string elevation_item_id_string = reader.GetAttribute( "elevation_item_id" );
            string elevation_price_string = reader.GetAttribute( "elevation_price" );

            // 型に合わせて変換.
            var data = new GemItemTableDataImpl();
            // Gem IDs share one key space with all other kinds in data_dict_.
            data.itemID = item_id_string.ToInt();
            data.itemType = ItemType.Gem;
            data.name = name_string;
            data.description = description_string;
            data.iconPath = icon_path_string;
            data.salePriceType = CurrencyType.Coin;
            data.salePrice = sale_price_string.ToInt();
            // The gem type is parsed from its string here, after the sale price.
            data.gemItemType = gem_item_type.ToGemItemType();
            data.rarity = rarity_string.ToInt();
            data.grade = grade_string.ToInt();
            data.levelDataID = level_table_id_string.ToInt();
            data.subAbilityDataID = sub_ability_table_id_string.ToInt();
            data.maxLevel = max_level_string.ToInt();
            // Extraction and elevation for gems are always priced in Coin.
            data.extractionPriceType = CurrencyType.Coin;
            data.extractionPrice = extraction_price_string.ToInt();
            data.elevationPriceType = CurrencyType.Coin;
            data.elevationItemID = elevation_item_id_string.ToInt();
            data.elevationPrice = elevation_price_string.ToInt();

            // ジェムアイテムのリストに追加.
            this.gem_item_data_list_.Add( data );

            // Returned to ParseItem after being added to the gem list.
            return data;
        }

        /// <summary>
        /// その他アイテムのデータを生成.
        /// </summary>
        /// <param name="reader">XmlReader</param>
        private ItemTableDataImpl CreateOtherItem( XmlReader reader )
        {
            // タグから値を取得.
            string item_id_string = reader.GetAttribute( "item_id" );
            // Other items read only six attributes; every other field is fixed in code or left at
            // its default.
            string other_item_type = reader.GetAttribute( "other_item_type" );
            string name_string = reader.GetAttribute( "name" );
            string description_string = reader.GetAttribute( "description" );
            string icon_path_string = reader.GetAttribute( "icon_path" );
            string sale_price_string = reader.GetAttribute( "selling_price" );

            // 型に合わせて変換.
            var data = new OtherItemTableDataImpl();
            // A duplicate ID here makes ParseItem's dictionary add throw, even though the item is
            // already in the other-item list.
            data.itemID = item_id_string.ToInt();
            data.itemType = ItemType.Other;
            data.name = name_string;
            data.description = description_string;
            data.iconPath = icon_path_string;
            data.salePriceType = CurrencyType.Coin;
            data.salePrice = sale_price_string.ToInt();
            // The other item type set here is what GetOtherItemIDOfFirstByType compares against.
            data.otherItemType = other_item_type.ToOtherItemType();
            data.iconPath = icon_path_string;
            // No XML attribute sets this; every other item gets int.MaxValue as its overlap count.
            data.maxOverlapCount = int.MaxValue;

            // その他アイテムのリストに追加.
            this.other_item_data_list_.Add( data );

            // Returned to ParseItem, which records it in the dictionary and the overall list.
            return data;
        }
    }
}
