using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Order Detail query conditions
    /// </summary>
    [DataContract]
    public class OrderDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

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
    }
}
