using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// On The Way Order Rpt query conditions
    /// </summary>
    [DataContract]
    public class OnTheWayOrderRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// PO ID
        /// </summary>
        [DataMember]
        public string PO_ID { get; set; }

        /// <summary>
        /// EXTERNAL PO ID
        /// </summary>
        [DataMember]
        public string EXTERNAL_PO_ID { get; set; }

        /// <summary>
        /// SKU ID
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; }

        /// <summary>
        /// SKU CLASS ID
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// VENDOR ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }

        /// <summary>
        /// PO DATE
        /// </summary>
        [DataMember]
        public string PO_DATE { get; set; }
    }
}
