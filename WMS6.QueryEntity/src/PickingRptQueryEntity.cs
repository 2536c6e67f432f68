using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Picking Rpt query conditions
    /// </summary>
    [DataContract]
    public class PickingRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// ORDER ID
        /// </summary>
        [DataMember]
        public string ORDER_ID { get; set; }

        /// <summary>
        /// EXTERN ORDER ID
        /// </summary>
        [DataMember]
        public string EXTERN_ORDER_ID { get; set; }

        /// <summary>
        /// REFERENCE NUM
        /// </summary>
        [DataMember]
        public string REFERENCE_NUM { get; set; }

        /// <summary>
        /// Wave ID
        /// </summary>
        [DataMember]
        public string WaveID { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// SKU CLASS ID
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID { get; set; }

        /// <summary>
        /// SKU ID
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; }

        /// <summary>
        /// SKU DESCR
        /// </summary>
        [DataMember]
        public string SKU_DESCR { get; set; }

        /// <summary>
        /// CUSTOMER ID
        /// </summary>
        [DataMember]
        public string CUSTOMER_ID { get; set; }

        /// <summary>
        /// Start Date Time
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; }

        /// <summary>
        /// End Date Time
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }

        /// <summary>
        /// LOT ATTR01
        /// </summary>
        [DataMember]
        public string LOT_ATTR01 { get; set; }

        /// <summary>
        /// LOT ATTR02
        /// </summary>
        [DataMember]
        public string LOT_ATTR02 { get; set; }

        /// <summary>
        /// LOT ATTR03
        /// </summary>
        [DataMember]
        public string LOT_ATTR03 { get; set; }

        /// <summary>
        /// LOT ATTR04
        /// </summary>
        [DataMember]
        public string LOT_ATTR04 { get; set; }

        /// <summary>
        /// LOT ATTR05
        /// </summary>
        [DataMember]
        public string LOT_ATTR05 { get; set; }

        /// <summary>
        /// LOT ATTR06
        /// </summary>
        [DataMember]
        public string LOT_ATTR06 { get; set; }

        /// <summary>
        /// LOT ATTR07
        /// </summary>
        [DataMember]
        public string LOT_ATTR07 { get; set; }

        /// <summary>
        /// LOT ATTR08
        /// </summary>
        [DataMember]
        public string LOT_ATTR08 { get; set; }

        /// <summary>
        /// LOT ATTR09
        /// </summary>
        [DataMember]
        public string LOT_ATTR09 { get; set; }

        /// <summary>
        /// LOT ATTR10
        /// </summary>
        [DataMember]
        public string LOT_ATTR10 { get; set; }

        /// <summary>
        /// VENDOR ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }

        /// <summary>
        /// PRODUCE DATE
        /// </summary>
        [DataMember]
        public string PRODUCE_DATE { get; set; }

        /// <summary>
        /// EXPIRY DATE
        /// </summary>
        [DataMember]
        public string EXPIRY_DATE { get; set; }

        /// <summary>
        /// EXTERNAL LOT
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT { get; set; }

        /// <summary>
        /// LPN ID
        /// </summary>
        [DataMember]
        public string LPN_ID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
