using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Delivery Order Rpt query conditions
    /// </summary>
    [DataContract]
    public class DeliveryOrderRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Delivery Order ID
        /// </summary>
        [DataMember]
        public string DeliveryOrderID { get; set; }

        /// <summary>
        /// Extern Order Id2
        /// </summary>
        [DataMember]
        public string ExternOrderId2 { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Customer ID
        /// </summary>
        [DataMember]
        public string CustomerID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Receipted
        /// </summary>
        [DataMember]
        public string Receipted { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Begin Date
        /// </summary>
        [DataMember]
        public string BeginDate { get; set; }

        /// <summary>
        /// End Date
        /// </summary>
        [DataMember]
        public string EndDate { get; set; }
    }
}
