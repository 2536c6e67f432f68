using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Safe Inventory Rpt query conditions
    /// </summary>
    [DataContract]
    public class SafeInventoryRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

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
        /// VENDOR ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }
    }
}
