using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// ASN Status Rpt query conditions
    /// </summary>
    [DataContract]
    public class ASNStatusRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// RECEIPT ID
        /// </summary>
        [DataMember]
        public string RECEIPT_ID { get; set; }

        /// <summary>
        /// PO ID
        /// </summary>
        [DataMember]
        public string PO_ID { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// DESCR
        /// </summary>
        [DataMember]
        public string DESCR { get; set; }

        /// <summary>
        /// SKU CLASS ID
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID { get; set; }

        /// <summary>
        /// EXTERN RECEIPT ID
        /// </summary>
        [DataMember]
        public string EXTERN_RECEIPT_ID { get; set; }

        /// <summary>
        /// RECEIPT TYPE
        /// </summary>
        [DataMember]
        public string RECEIPT_TYPE { get; set; }

        /// <summary>
        /// STARTRECEIVED DATE
        /// </summary>
        [DataMember]
        public string STARTRECEIVED_DATE { get; set; }

        /// <summary>
        /// ENDRECEIVED DATE
        /// </summary>
        [DataMember]
        public string ENDRECEIVED_DATE { get; set; }

        /// <summary>
        /// VENDOR ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }

        /// <summary>
        /// STATUS
        /// </summary>
        [DataMember]
        public string STATUS { get; set; }
    }
}
