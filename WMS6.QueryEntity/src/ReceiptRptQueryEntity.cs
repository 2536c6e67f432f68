using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Receipt Rpt query conditions
    /// </summary>
    [DataContract]
    public class ReceiptRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// RECEIPT ID
        /// </summary>
        [DataMember]
        public string RECEIPT_ID { get; set; }

        /// <summary>
        /// EXTERNAL RECEIPT ID
        /// </summary>
        [DataMember]
        public string EXTERNAL_RECEIPT_ID { get; set; }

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
        /// RECEIPT TYPE
        /// </summary>
        [DataMember]
        public string RECEIPT_TYPE { get; set; }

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
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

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
    }
}
