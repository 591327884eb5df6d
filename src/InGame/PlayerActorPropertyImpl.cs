/*
 * Stores equipment property data grouped by activation type, along with a list of the types that
 * are currently active. Stored data adds to ability values only while its type is active.
 * GetAbilityValue walks the active types and adds every entry that matches the requested ability.
 */
using System;
using System.Collections.Generic;
using Common;

namespace InGame
{
    /// <summary>
    /// プレイヤーのプロパティ管理
    /// </summary>
    public class PlayerActorPropertyImpl : PlayerActorProperty
    {
        //-- field ----------------------------------------------------------------.
        private Dictionary<PropertyActiveType, List<PropertyData>> property_data_dict_ = new Dictionary<PropertyActiveType, List<PropertyData>>();

        /// <summary>
        /// Each activation type appears at most once here, because ActiveProperty checks for it
        /// before adding.
        /// </summary>
        private List<PropertyActiveType> actived_property_active_type_list_ = new List<PropertyActiveType>();

        //-- function -------------------------------------------------------------.
        /// <summary>
        /// プロパティデータを作成し格納する
        /// </summary>
        /// <param name="level_data"></param>
        public void CreateProperty(ItemPropertyLevelTableData level_data)
        {
            PropertyData data = level_data.propertyData;

            List<PropertyData> list = null;
            // The first entry of a type creates that type's list.
            if (!property_data_dict_.TryGetValue(data.propertyActiveType, out list))
            {
                list = new List<PropertyData>();
                property_data_dict_.Add(data.propertyActiveType, list);
            }

            // Duplicates are kept, so an item added twice counts twice.
            list.Add(data);
        }

        /// <summary>
        /// 指定の適用条件を有効化する
        /// </summary>
        /// <param name="type"></param>
        public void ActiveProperty(PropertyActiveType type)
        {
            if(!actived_property_active_type_list_.Contains(type))
            {
                actived_property_active_type_list_.Add(type);
            }
        }

        /// <summary>
        /// 指定の適用条件を無効化する
        /// </summary>
        /// <param name="type"></param>
        public void DeactiveProperty(PropertyActiveType type)
        {
            // Removing a type that is not active does nothing.
            actived_property_active_type_list_.Remove(type);
        }

        /// <summary>
        /// 適用条件をすべて無効にする
        /// </summary>
        public void DeactivePropertyAll()
        {
            actived_property_active_type_list_.Clear();
        }

        /// <summary>
        /// アクティブ中の適用条件数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetCountOfActivedProperty()
        {
            return actived_property_active_type_list_.Count;
        }

        /// <summary>
        /// 指定のインデックスの適用条件を取得する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PropertyActiveType GetActivedPropertyActiveTypeByIndex(int index)
        {
            if(index < actived_property_active_type_list_.Count)
            {
                return actived_property_active_type_list_[index];
            }

            // An index at or past the end returns Unknown instead of throwing.
            return PropertyActiveType.Unknown;
        }

        /// <summary>
        /// 有効な適用条件のプロパティから指定のステータス値の合計を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public double GetAbilityValue(AbilityType type)
        {
            double value = 0.0;

            foreach(PropertyActiveType active_type in actived_property_active_type_list_)
            {
                List<PropertyData> list = null;
                // An active type with no stored data adds nothing.
                if(property_data_dict_.TryGetValue(active_type, out list))
                {
                    foreach(PropertyData data in list)
                    {
                        if(type == data.abilityData.abilityType)
                        {
                            // Entries are converted to double through AbilityData's explicit
                            // conversion. For example, entries worth 5 and 3 for the same ability
                            // give 8.
                            value += (double)data.abilityData;
                        }
                    }
                }
            }

            return value;
        }

    }
}
