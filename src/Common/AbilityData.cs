/*
 * Holds one stat as a pair of an AbilityType and a double value, with arithmetic, comparison,
 * display and JSON helpers built around that pair. AbilityType.Unknown marks an invalid entry:
 * Empty builds one, isInvalid tests for it, and the display, battle-power and binary arithmetic
 * methods treat it specially. Binary operators between two AbilityData combine values only when
 * the types match, while the double overloads keep the left type. SaveToJsonData and
 * LoadFromJsonData round-trip the type by its enum name and the value as a JSON number.
 */
using System.Collections.Generic;

using UnityEngine;

using Common;

namespace Common
{
    /// <summary>
    /// Because this is a struct, assignments and parameters copy it, so setters and the ++ and --
    /// operators change only the copy they act on.
    /// </summary>
    public struct AbilityData
    {
        private AbilityType ability_type_;
        private double value_;

        public AbilityData(AbilityType ability_type, double value)
        {
            this.ability_type_ = ability_type;
            this.value_ = value;
        }

        /// <summary>
        /// Returns a new invalid entry on each access, with type Unknown and value 0.
        /// </summary>
        public static AbilityData Empty
        {
            get
            {
                return new AbilityData(AbilityType.Unknown, 0);
            }
        }

        public AbilityType abilityType
        {
            get
            {
                return this.ability_type_;
            }
            set
            {
                this.ability_type_ = value;
            }
        }

        public double value
        {
            get
            {
                return this.value_;
            }
            set
            {
                this.value_ = value;
            }
        }

        /// <summary>
        /// True only for Unknown; a type of Max is not treated as invalid by this check.
        /// </summary>
        public bool isInvalid
        {
            get
            {
                return AbilityType.Unknown == this.ability_type_;
            }
        }

        /// <summary>
        /// Compares both type and value; null or any object that is not an AbilityData gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is AbilityData)
            {
                EqualityComparer<object> comparer = EqualityComparer<object>.Default;
                AbilityData other = (AbilityData)obj;
                return comparer.Equals(this.ability_type_, other.abilityType) && comparer.Equals(this.value, other.value_);
            }

            return false;
        }

        /// <summary>
        /// Combines the two hashes as h * 33 xor valueHash, since (h &lt;&lt; 5) + h equals 33h;
        /// for a type hash of 2, the first step gives 66 before the xor.
        /// </summary>
        public override int GetHashCode()
        {
            EqualityComparer<AbilityType> aComparer = EqualityComparer<AbilityType>.Default;
            EqualityComparer<double> vComparer = EqualityComparer<double>.Default;

            int hashcode = aComparer.GetHashCode(this.ability_type_);
            hashcode = ((hashcode << 5) + hashcode) ^ vComparer.GetHashCode(this.value_);
            return hashcode;
        }

        /// <summary>
        /// Compares only the types and ignores the values.
        /// </summary>
        public bool IsEqualType(AbilityData data)
        {
            return this.ability_type_ == data.ability_type_;
        }

        public bool IsEqualType(AbilityType type)
        {
            return this.ability_type_ == type;
        }

        /// <summary>
        /// Returns false for the timing, speed and range stats and for the Max and Unknown markers;
        /// every other type counts as printable.
        /// </summary>
        public bool IsPrintable()
        {
            switch(this.ability_type_)
            {
                case AbilityType.ReverveHpTime:
                case AbilityType.ReverveMpTime:
                case AbilityType.AttackSpeed:
                case AbilityType.AttackRange:
                case AbilityType.MoveSpeed:
                case AbilityType.DashSpeed:
                case AbilityType.PerceptionRange:
                case AbilityType.Max:
                case AbilityType.Unknown:
                    return false;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Weights the value by a fixed factor per type, so PhysicalPower 40 gives 100 (40 * 2.5)
        /// and ReverveHp 50 gives 15 (50 * 0.3); invalid entries and types not listed give 0.
        /// </summary>
        public double GetBattlePower()
        {
            if(this.isInvalid)
                return 0;

            switch(this.abilityType)
            {
                case AbilityType.PhysicalPower:
                    return this.value_ * 2.5;
                case AbilityType.MagicalPower:
                    return this.value_ * 2.5;
                case AbilityType.PhysicalDefenceRateFactor:
                    return this.value_ * 1.5;
                case AbilityType.MagicalDefenceRateFactor:
                    return this.value_ * 1.5;
                case AbilityType.PenetrateRateFactor:
                    return this.value_ * 2.0;
                case AbilityType.PenetrateRateDefenceFactor:
                    return this.value_ * 2.0;
                case AbilityType.CriticalChanceFactor:
                    return this.value_ * 1.5;
                case AbilityType.CriticalChanceDefenceFactor:
                    return this.value_ * 1.5;
                case AbilityType.AccuracyChanceFactor:
                    return this.value_ * 1.0;
                case AbilityType.AccuracyChanceDefenceFactor:
                    return this.value_ * 1.0;
                case AbilityType.CriticalPower:
                    return this.value_ * 1.0;
                case AbilityType.IgnoreDefenceDamage:
                    return this.value_ * 1.0;
                case AbilityType.FixedDefence:
                    return this.value_ * 1.0;
                case AbilityType.MaxHp:
                    return this.value_ * 1.5;
                case AbilityType.MaxMp:
                    return this.value_ * 1.0;
                case AbilityType.ReverveHp:
                    return this.value_ * 0.3;
                case AbilityType.ReverveMp:
                    return this.value_ * 0.2;
                default:
                    break;
            }

            return 0.0;
        }

        public string ToAbilityTypeString()
        {
            // Looks up the localized name under a key built from the upper-cased enum name, so
            // MaxHp becomes KEY_ABILITY_MAXHP.
            if(!this.isInvalid)
                return StringTable.Get(string.Format("KEY_ABILITY_{0}", this.ability_type_.ToString().ToUpper()));
            else
                return string.Empty;
        }

        public string ToAbilityValueString()
        {
            if(!this.isInvalid)
                return string.Format(this.ability_type_.IsRateAbility() ? "{0:#0.##%}" : "{0:#0}", this.value);

            return string.Empty;
        }

        public string ToAbilityString()
        {
            // Joins the localized name and the formatted value as "name : value", or returns empty
            // for invalid entries.
            if(!this.isInvalid)
                return string.Format("{0} : {1}", this.ToAbilityTypeString(), this.ToAbilityValueString());

            return string.Empty;
        }

        /// <summary>
        /// Gives the raw enum name and value for logging, unlike the localized ToAbilityString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1}", this.ability_type_, this.value_);
        }

		public LitJson.JsonData SaveToJsonData()
		{
			LitJson.JsonData jdata = new LitJson.JsonData();

			// The type is stored as its enum name, so saved JSON depends on AbilityType member
			// names rather than numeric values.
			jdata["ability_type"] = this.ability_type_.ToString();
			jdata["value"] = this.value_;

			return jdata;
		}

		/// <summary>
		/// Missing keys leave the current fields unchanged. The value is read whether the JSON
		/// number parsed as int, long or double; any other kind of JSON value leaves value_ as it
		/// was.
		/// </summary>
		public void LoadFromJsonData(LitJson.JsonData jdata)
		{
			if(jdata == null)
				return;

			if(jdata["ability_type"] != null)
				this.ability_type_ = ((string)jdata["ability_type"]).ToAbilityType();

            if(jdata["value"] != null)
            {
                LitJson.JsonData value_jdata = jdata["value"];

                if(value_jdata.IsInt)
                    this.value_ = (int)jdata["value"];
                else if(value_jdata.IsLong)
                    this.value_ = (long)jdata["value"];
                else if(value_jdata.IsDouble)
                    this.value_ = (double)jdata["value"];
            }
		}

        #region operator
        /// <summary>
        /// Lets an AbilityData be used directly where a double is expected, yielding only the
        /// value.
        /// </summary>
        public static implicit operator double(AbilityData data)
        {
            return data.value;
        }

        public static explicit operator float(AbilityData data)
        {
            return (float)data.value;
        }

        /// <summary>
        /// Changes the parameter copy and returns it, so x++ raises the stored value by 1 and keeps
        /// the type.
        /// </summary>
        public static AbilityData operator ++(AbilityData other)
        {
            other.value_++;
            return other;
        }

        public static AbilityData operator --(AbilityData other)
        {
            other.value_--;
            return other;
        }

        /// <summary>
        /// The binary operators between two AbilityData share one rule: an invalid right side
        /// returns a copy of the left, matching types combine their values, and any other mix
        /// returns Empty. For example, MaxHp 100 + MaxHp 20 gives MaxHp 120, but MaxHp 100 + MaxMp
        /// 20 gives Empty.
        /// </summary>
        public static AbilityData operator +(AbilityData lhs, AbilityData rhs)
        {
            if(rhs.isInvalid)
                return new AbilityData(lhs.ability_type_, lhs.value_);
            else if(lhs.IsEqualType(rhs))
                return new AbilityData(lhs.ability_type_, lhs.value_ + rhs.value_);

            return AbilityData.Empty;
        }

        public static AbilityData operator -(AbilityData lhs, AbilityData rhs)
        {
            if(rhs.isInvalid)
                return new AbilityData(lhs.ability_type_, lhs.value_);
            else if(lhs.IsEqualType(rhs))
                return new AbilityData(lhs.ability_type_, lhs.value_ - rhs.value_);

            return AbilityData.Empty;
        }

        public static AbilityData operator *(AbilityData lhs, AbilityData rhs)
        {
            if(rhs.isInvalid)
                return new AbilityData(lhs.ability_type_, lhs.value_);
            else if(lhs.IsEqualType(rhs))
                return new AbilityData(lhs.ability_type_, lhs.value_ * rhs.value_);

            return AbilityData.Empty;
        }

        /// <summary>
        /// Division and modulo follow double arithmetic, so a right value of 0 yields infinity or
        /// NaN instead of throwing.
        /// </summary>
        public static AbilityData operator /(AbilityData lhs, AbilityData rhs)
        {
            if(rhs.isInvalid)
                return new AbilityData(lhs.ability_type_, lhs.value_);
            else if(lhs.IsEqualType(rhs))
                return new AbilityData(lhs.ability_type_, lhs.value_ / rhs.value_);

            return AbilityData.Empty;
        }

        public static AbilityData operator %(AbilityData lhs, AbilityData rhs)
        {
            if(rhs.isInvalid)
                return new AbilityData(lhs.ability_type_, lhs.value_);
            else if(lhs.IsEqualType(rhs))
                return new AbilityData(lhs.ability_type_, lhs.value_ % rhs.value_);

            return AbilityData.Empty;
        }

        /// <summary>
        /// The scalar overloads apply the double to the value and always keep the left type, even
        /// when that type is Unknown.
        /// </summary>
        public static AbilityData operator *(AbilityData lhs, double rhs)
        {
            return new AbilityData(lhs.abilityType, lhs.value * rhs);
        }

        public static AbilityData operator /(AbilityData lhs, double rhs)
        {
            return new AbilityData(lhs.abilityType, lhs.value / rhs);
        }

        public static AbilityData operator +(AbilityData lhs, double rhs)
        {
            return new AbilityData(lhs.abilityType, lhs.value + rhs);
        }

        public static AbilityData operator -(AbilityData lhs, double rhs)
        {
            return new AbilityData(lhs.abilityType, lhs.value - rhs);
        }

        /// <summary>
        /// The == and != operators compare type and value directly and agree with Equals for any
        /// two AbilityData.
        /// </summary>
        public static bool operator !=(AbilityData lhs, AbilityData rhs)
        {
            return !(lhs.IsEqualType(rhs) && lhs.value_ == rhs.value_);
        }

        public static bool operator ==(AbilityData lhs, AbilityData rhs)
        {
            return lhs.IsEqualType(rhs) && lhs.value_ == rhs.value_;
        }
        #endregion
    }
}
