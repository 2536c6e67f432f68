using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Intransit Detail query conditions
    /// </summary>
    [DataContract]
    public class IntransitDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Intransit ID
        /// </summary>
        [DataMember]
        public string IntransitID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Order Line ID
        /// </summary>
        [DataMember]
        public string OrderLineID { get; set; }

        /// <summary>
        /// Receipt Line ID
        /// </summary>
        [DataMember]
        public string ReceiptLineID { get; set; }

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
        /// Uom ID
        /// </summary>
        [DataMember]
        public string UomID { get; set; }

        /// <summary>
        /// Pack ID
        /// </summary>
        [DataMember]
        public string PackID { get; set; }

        /// <summary>
        /// Qty
        /// </summary>
        [DataMember]
        public string Qty { get; set; }

        /// <summary>
        /// Shipped Qty
        /// </summary>
        [DataMember]
        public string ShippedQty { get; set; }

        /// <summary>
        /// Received Qty
        /// </summary>
        [DataMember]
        public string ReceivedQty { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
