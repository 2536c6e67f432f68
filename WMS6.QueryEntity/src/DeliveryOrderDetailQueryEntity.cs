using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Delivery Order Detail query conditions
    /// </summary>
    [DataContract]
    public class DeliveryOrderDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Delivery Order ID
        /// </summary>
        [DataMember]
        public string DeliveryOrderID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Original Qty
        /// </summary>
        [DataMember]
        public string OriginalQty { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
