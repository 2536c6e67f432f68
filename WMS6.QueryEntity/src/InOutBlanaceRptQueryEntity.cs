/*
 * Carries string criteria for SKU, owner, a start and end time, lot display, SKU class, vendor,
 * ten lot attributes, dates and external lot as a data contract extending BaseQuery. Every
 * property is a string with no default, so an unset value arrives as null.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class InOutBlanaceRptQueryEntity : BaseQuery
    {
        [DataMember]
        public string SkuID { get; set; }
        [DataMember]
        public string OwnerID { get; set; }
        /// <summary>
        /// StartTime and EndTime are free strings, and nothing here checks their format or that
        /// StartTime comes before EndTime.
        /// </summary>
        [DataMember]
        public string StartTime { get; set; }
        [DataMember]
        public string EndTime { get; set; }
        /// <summary>
        /// ShowLot is a string, not a bool, and no set of allowed values is enforced here.
        /// </summary>
        [DataMember]
        public string ShowLot { get; set; }

        [DataMember]
        public string SkuClassID { get; set; }
        [DataMember]
        public string VendorID { get; set; }
        [DataMember]
        public string LOT_ATTR01 { get; set; }
        [DataMember]
        public string LOT_ATTR02 { get; set; }
        [DataMember]
        public string LOT_ATTR03 { get; set; }
        [DataMember]
        public string LOT_ATTR04 { get; set; }
        [DataMember]
        public string LOT_ATTR05 { get; set; }
        [DataMember]
        public string LOT_ATTR06 { get; set; }
        [DataMember]
        public string LOT_ATTR07 { get; set; }
        [DataMember]
        public string LOT_ATTR08 { get; set; }
        [DataMember]
        public string LOT_ATTR09 { get; set; }
        [DataMember]
        public string LOT_ATTR10 { get; set; }
        [DataMember]
        public string PRODUCE_DATE { get; set; }
        [DataMember]
        public string EXPIRY_DATE { get; set; }
        [DataMember]
        public string EXTERNAL_LOT { get; set; }


    }
}
