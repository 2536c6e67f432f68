using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Bol Detail query conditions
    /// </summary>
    [DataContract]
    public class BolDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Bol ID
        /// </summary>
        [DataMember]
        public string BolID { get; set; }

        /// <summary>
        /// Delivery ID
        /// </summary>
        [DataMember]
        public string DeliveryID { get; set; }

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
        /// Dispatch ID
        /// </summary>
        [DataMember]
        public string DispatchID { get; set; }

        /// <summary>
        /// Plan Equipment
        /// </summary>
        [DataMember]
        public string PlanEquipment { get; set; }

        /// <summary>
        /// Actual Equipment
        /// </summary>
        [DataMember]
        public string ActualEquipment { get; set; }

        /// <summary>
        /// Driver
        /// </summary>
        [DataMember]
        public string Driver { get; set; }

        /// <summary>
        /// Carrier
        /// </summary>
        [DataMember]
        public string Carrier { get; set; }

        /// <summary>
        /// Dispatched By
        /// </summary>
        [DataMember]
        public string DispatchedBy { get; set; }

        /// <summary>
        /// Transport Mode
        /// </summary>
        [DataMember]
        public string TransportMode { get; set; }

        /// <summary>
        /// Transport Type
        /// </summary>
        [DataMember]
        public string TransportType { get; set; }

        /// <summary>
        /// Qty
        /// </summary>
        [DataMember]
        public string Qty { get; set; }

        /// <summary>
        /// Pack ID
        /// </summary>
        [DataMember]
        public string PackID { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
