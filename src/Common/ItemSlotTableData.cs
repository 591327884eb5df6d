/*
 * Loads per-id gem slot layouts from the ItemSlot XML table and answers three questions: which gem
 * type each slot takes, whether a slot is open at a given grade, and which icon a slot shows. The
 * manager parses the six slot_type attributes of each row into one ItemSlotTableDataImpl and
 * indexes it both by id and by parse order. Slot icons are fetched from the game icon assets on
 * first request and then cached per gem type inside each entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Utility;
using UnityEngine;

namespace Common
{
    public class ItemSlotTableDataImpl : ItemSlotTableData
    {
        private Int32 id_ = 0;
        /// <summary>
        /// One gem type per slot, in attribute order; ParseItem always supplies six.
        /// </summary>
        private List<GemItemType> gem_item_type_list_ = new List<GemItemType>();
        /// <summary>
        /// Lazy cache of slot icons keyed by gem type, filled in by GetSlotTextureByGemItemType.
        /// </summary>
        private List<Utility.Tuple<GemItemType, Texture>> slot_texture_list_ = new List<Utility.Tuple<GemItemType, Texture>>();

        public ItemSlotTableDataImpl() { }

        public Int32 id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public Boolean IsOpenable(Int32 slot_index, Int32 grade)
        {
            // A slot is open when its zero-based index is below the grade. For example, grade 3
            // opens slots 0, 1 and 2.
            return slot_index <= grade-1;
        }

        public Int32 GetCountOfGemItemType()
        { 
            return gem_item_type_list_.Count;
        }

        public GemItemType GetGemItemTypeByIndex(Int32 index)
        { 
            if(index < gem_item_type_list_.Count)
                return gem_item_type_list_[index];
            // Out-of-range indexes fall back to GemItemType.MaxHp rather than failing.
            return GemItemType.MaxHp;
        }

        public Texture GetSlotTextureByGemItemType(GemItemType type)
        {
            // On a miss (index -1), the icon is loaded from the path Slot_ followed by the type
            // name and then cached, so later calls for the same type skip the asset lookup.
            var index = slot_texture_list_.FindIndex((Utility.Tuple<GemItemType, Texture> v) => { return v.Item1 == type; });
            if (0 > index)
            {
                var tmp_required_material = new Utility.Tuple<GemItemType, Texture>(type, GameAssetData<GameIconAssetData>.instance.GetGameIconByPath(string.Format("Slot_{0}", type)));
                slot_texture_list_.Add(tmp_required_material);
                return tmp_required_material.Item2;
            }
            return slot_texture_list_[index].Item2;
        }

        public void SetGemItemTypeList(List<GemItemType> list)
        { 
            // Clearing the icon cache together with the type list keeps cached icons from
            // outliving the layout they were loaded for.
            slot_texture_list_.Clear();
            gem_item_type_list_.Clear();
            gem_item_type_list_.AddRange(list);
        }
    }

    public class ItemSlotTableDataManagerImpl : GameTable<ItemSlotTableDataManager>,
        ItemSlotTableDataManager
    {
        /// <summary>
        /// Number of slot_typeN attributes read per row, slot_type1 through slot_type6.
        /// </summary>
        private readonly int GEM_SLOT_TYPE_COUNT = 6;
        private Dictionary<Int32, ItemSlotTableDataImpl> data_dict_ = new Dictionary<Int32, ItemSlotTableDataImpl>();
        private List<ItemSlotTableDataImpl> data_list_ = new List<ItemSlotTableDataImpl>();

        public ItemSlotTableDataManagerImpl() : base()
        {
        }

        public override GameTableType[] types
        {
            get { return new GameTableType[] { GameTableType.ItemSlot }; }
        }

        public Int32 GetCountOfItemSlotTableData()
        {
            return data_list_.Count;
        }

        public ItemSlotTableData GetItemTableSlotDataByIndex(Int32 index)
        {
            if (index < data_list_.Count)
                return data_list_[index];
            return null;
        }

        public ItemSlotTableData GetItemTableSlotDataByID(Int32 id)
        {
            ItemSlotTableDataImpl data = null;
            if (data_dict_.TryGetValue(id, out data))
                return data;
            return null;
        }

        public override void ParseItem(Int32 index, XmlReader reader)
        {
            String id = reader.GetAttribute("id");
            
            List<GemItemType> slot_type_list = new List<GemItemType>();
            for (Int32 i = 0; i < GEM_SLOT_TYPE_COUNT; i++)
            {
                String slot_type = reader.GetAttribute(String.Format("slot_type{0}", i + 1));
                slot_type_list.Add(slot_type.ToGemItemType());
            }

            ItemSlotTableDataImpl tableData = new ItemSlotTableDataImpl();
            tableData.id = id.ToInt();
            tableData.SetGemItemTypeList(slot_type_list);
            
            // Dictionary.Add throws on a repeated id, so each id must appear in only one row.
            data_dict_.Add(tableData.id, tableData);
            data_list_.Add(tableData);
        }
    }
}
