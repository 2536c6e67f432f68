using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Delivery Order query conditions
    /// </summary>
    [DataContract]
    public class DeliveryOrderQueryEntity : BaseQuery
    {
        /// <summary>
        /// Delivery Order ID
        /// </summary>
        [DataMember]
        public string DeliveryOrderID { get; set; }

        /// <summary>
        /// Delivery Order Type
        /// </summary>
        [DataMember]
        public string DeliveryOrderType { get; set; }

        /// <summary>
        /// Start Loc Addr
        /// </summary>
        [DataMember]
        public string StartLocAddr { get; set; }

        /// <summary>
        /// End Loc Addr
        /// </summary>
        [DataMember]
        public string EndLocAddr { get; set; }

        /// <summary>
        /// Departure
        /// </summary>
        [DataMember]
        public string Departure { get; set; }

        /// <summary>
        /// Destination
        /// </summary>
        [DataMember]
        public string Destination { get; set; }

        /// <summary>
        /// Requested Ship Date
        /// </summary>
        [DataMember]
        public string RequestedShipDate { get; set; }

        /// <summary>
        /// Actual Ship Date
        /// </summary>
        [DataMember]
        public string ActualShipDate { get; set; }

        /// <summary>
        /// Expect Arrival Date
        /// </summary>
        [DataMember]
        public string ExpectArrivalDate { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Transfer Type
        /// </summary>
        [DataMember]
        public string TransferType { get; set; }

        /// <summary>
        /// Pickup Type
        /// </summary>
        [DataMember]
        public string PickupType { get; set; }

        /// <summary>
        /// Payment Type
        /// </summary>
        [DataMember]
        public string PaymentType { get; set; }

        /// <summary>
        /// Customer ID
        /// </summary>
        [DataMember]
        public string CustomerID { get; set; }

        /// <summary>
        /// Pickup Loc ID
        /// </summary>
        [DataMember]
        public string PickupLocID { get; set; }

        /// <summary>
        /// Delivery Loc ID
        /// </summary>
        [DataMember]
        public string DeliveryLocID { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Doc Type
        /// </summary>
        [DataMember]
        public string DocType { get; set; }

        /// <summary>
        /// Extern Order ID
        /// </summary>
        [DataMember]
        public string ExternOrderID { get; set; }

        /// <summary>
        /// Extern Order Id2
        /// </summary>
        [DataMember]
        public string ExternOrderId2 { get; set; }
    }
}
