/*
 * Holds string criteria (owner, SKU, description, class, vendor, lot, location, LPN, ten lot
 * attributes, dates) and a list of warehouse IDs as a data contract extending BaseQuery. Only
 * members marked DataMember are serialized, so a new property without that attribute is dropped in
 * transit. No values are checked or defaulted here.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class HistoryStockRptQueryEntity : BaseQuery
    {
        [DataMember]
        public string OWNER_ID { get; set; }
        [DataMember]
        public string SKU_ID { get; set; }

        [DataMember]
        public string DESCR { get; set; }

        [DataMember]
        public string SKU_CLASS_ID { get; set; }

        [DataMember]
        public string VENDOR_ID { get; set; }

        [DataMember]
        public string EXTERNAL_LOT { get; set; }

        [DataMember]
        public string LOT { get; set; }

        [DataMember]
        public string LOC_ID { get; set; }

        [DataMember]
        public string LPN_ID { get; set; }

        /// <summary>
        /// INV_DATE is a plain string, so no date format is parsed or enforced.
        /// </summary>
        [DataMember]
        public string INV_DATE { get; set; }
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
        /// <summary>
        /// PRODUCE_DATE, EXPIRY_DATE and RECEIPT_DATE are likewise unparsed strings.
        /// </summary>
        [DataMember]
        public string PRODUCE_DATE { get; set; }
        [DataMember]
        public string EXPIRY_DATE { get; set; }
        [DataMember]
        public string RECEIPT_DATE { get; set; }

        /// <summary>
        /// Nothing initialises this list, so it stays null unless a caller assigns one, and readers
        /// must handle null.
        /// </summary>
        [DataMember]
        public List<string> WH_IDS { get; set; }
    }
}
