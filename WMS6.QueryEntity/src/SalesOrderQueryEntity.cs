using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Sales Order query conditions
    /// </summary>
    [DataContract]
    public class SalesOrderQueryEntity : BaseQuery
    {
        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Consignee ID
        /// </summary>
        [DataMember]
        public string ConsigneeID { get; set; }

        /// <summary>
        /// Order Date
        /// </summary>
        [DataMember]
        public string OrderDate { get; set; }

        /// <summary>
        /// Requested Delivery Date
        /// </summary>
        [DataMember]
        public string RequestedDeliveryDate { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Extern Order ID
        /// </summary>
        [DataMember]
        public string ExternOrderID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }
    }
}
