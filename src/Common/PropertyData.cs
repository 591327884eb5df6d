/*
 * Value type pairing a property's active type with its ability data; an Unknown active type marks
 * the unset value that Empty produces.
 */
using System.Collections.Generic;

namespace Common
{
    // =============================================
    // [s] PropertyData
    // =============================================
    public struct PropertyData
    {
        #region 기본 연산
        public static PropertyData Empty        { get { return new PropertyData(PropertyActiveType.Unknown, AbilityData.Empty); } }

        public PropertyActiveType   propertyActiveType      { get { return property_active_type_; } set { property_active_type_ = value; } }
        public AbilityData          abilityData             { get { return ability_data_; }         set { ability_data_ = value; } }

        /// <summary>
        /// Only the active type decides validity; the ability data is ignored.
        /// </summary>
        public bool                 isInvalid
        {
            get { return (PropertyActiveType.Unknown == property_active_type_); }
        }

        public PropertyData(PropertyActiveType    property_active_type,
                            AbilityData           ability_data)
        {
            property_active_type_  = property_active_type;
            ability_data_          = ability_data;
        }

        /// <summary>
        /// Objects that are not PropertyData, including null, compare unequal. Both fields are
        /// boxed and compared with the object comparer, which calls each field's own Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PropertyData == false)
                return false;            

            var comparer1 = System.Collections.Generic.EqualityComparer<System.Object>.Default;
            var value2    = (PropertyData)obj;

            return (comparer1.Equals(this.property_active_type_, value2.property_active_type_) &&
                    comparer1.Equals(this.ability_data_,         value2.ability_data_));
        }
        public override int GetHashCode()
        {
            var comparer1 = System.Collections.Generic.EqualityComparer<PropertyActiveType>.Default;
            var comparer2 = System.Collections.Generic.EqualityComparer<AbilityData>.Default;

            int value = comparer1.GetHashCode(property_active_type_);
            // Since + binds tighter than ^, this is (value * 33) XOR the ability hash: a first
            // hash of 2 gives 64 + 2 = 66, which is then XORed with the second hash.
            value     = (value << 5) + value ^ comparer2.GetHashCode(ability_data_);

            return (value);
        }
        public override string ToString()
        {
            return string.Format("{0}, {1}", property_active_type_, ability_data_);
        }
        #endregion
        #region 멤버 변수
        private PropertyActiveType property_active_type_;
        private AbilityData        ability_data_;
        #endregion
    }
    // =============================================
    // [e] PropertyData
    // =============================================
}
