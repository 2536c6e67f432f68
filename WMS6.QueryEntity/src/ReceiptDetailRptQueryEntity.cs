using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Receipt Detail Rpt query conditions
    /// </summary>
    [DataContract]
    public class ReceiptDetailRptQueryEntity : BaseQuery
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
        /// DESCR
        /// </summary>
        [DataMember]
        public string DESCR { get; set; }

        /// <summary>
        /// VENDOR ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }

        /// <summary>
        /// RMA
        /// </summary>
        [DataMember]
        public string RMA { get; set; }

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
    }
}
