/*
 * Defines groups of named string codes for rate settings: charge types, billing modes, charge
 * units, carry modes and a split-mode pair. Each group is a class whose static get-only properties
 * return a fixed literal, so callers use these codes as plain strings rather than enum values. The
 * classes hold no state and need no instance. They carry the DataContract attribute, but no member
 * is marked DataMember, and static properties are not serialized.
 */
namespace WMS6.DataEntity
{
    /// <summary>
    /// RateChargeType
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class RateChargeType
    {


        /// <summary>
        /// Like every property in the first four classes, this returns exactly its own name, so a
        /// code read back as text matches the name of the member that produced it.
        /// </summary>
        public static string InBound
        {
            get
            {
                return "InBound";
            }
        }


        public static string OutBound
        {
            get
            {
                return "OutBound";
            }
        }


        public static string Inventory
        {
            get
            {
                return "Inventory";
            }
        }


        public static string Accessorial
        {
            get
            {
                return "Accessorial";
            }
        }
    }

    /// <summary>
    /// RateBillingMode
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class RateBillingMode
    {

        /// <summary>
        /// Without a setter these codes cannot be reassigned; editing a returned literal changes
        /// the code that every caller sees.
        /// </summary>
        public static string Fixed
        {
            get
            {
                return "Fixed";
            }
        }


        public static string ChargeUnitLevel
        {
            get
            {
                return "ChargeUnitLevel";
            }
        }


        public static string StcTimeLevel
        {
            get
            {
                return "StcTimeLevel";
            }
        }
    }

    /// <summary>
    /// RateChargeUnit
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class RateChargeUnit
    {


        public static string Weight
        {
            get
            {
                return "Weight";
            }
        }


        public static string Measurement
        {
            get
            {
                return "Measurement";
            }
        }


        /// <summary>
        /// The value is upper case as written, so an ordinal, case-sensitive comparison with any
        /// other casing will not match.
        /// </summary>
        public static string AMT
        {
            get
            {
                return "AMT";
            }
        }

        public static string Area
        {
            get
            {
                return "Area";
            }
        }


        public static string Quantity
        {
            get
            {
                return "Quantity";
            }
        }


        public static string BillingTon
        {
            get
            {
                return "BillingTon";
            }
        }

        public static string Pallet
        {
            get
            {
                return "Pallet";
            }
        }

        public static string Location
        {
            get
            {
                return "Location";
            }
        }

        /// <summary>
        /// This charge-unit code shares the word Fixed with RateBillingMode.Fixed, but the returned
        /// strings differ.
        /// </summary>
        public static string FixedRate
        {
            get
            {
                return "FixedRate";
            }
        }
    }

    /// <summary>
    /// RateCarryMode
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class RateCarryMode
    {


        /// <summary>
        /// The CM_ prefix is part of the returned value, not only of the property name.
        /// </summary>
        public static string CM_Round
        {
            get
            {
                return "CM_Round";
            }
        }


        public static string CM_Ceiling
        {
            get
            {
                return "CM_Ceiling";
            }
        }


        public static string CM_Floor
        {
            get
            {
                return "CM_Floor";
            }
        }
    }

    /// <summary>
    /// 区间拆分模式
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class RateDistMatchedMode
    {

        /// <summary>
        /// MIN_CONDITION_MAX
        /// </summary>
        public static string MIN_CONDITION_MAX
        {
            // This value keeps the underscores of its property name.
            get
            {
                return "MIN_CONDITION_MAX";
            }
        }


        /// <summary>
        /// MIN-CONDITION-MAX
        /// </summary>
        public static string MINCONDITIONMAX
        {
            get
            {
                // Unlike the rest of the file, this property's name drops the separators while its
                // value uses hyphens, so the two codes in this class differ only in separator.
                return "MIN-CONDITION-MAX";
            }
        }
    }
}
