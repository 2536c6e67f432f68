using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Orders query conditions
    /// </summary>
    [DataContract]
    public class OrdersQueryEntity : BaseQuery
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
        /// Order Date
        /// </summary>
        [DataMember]
        public string OrderDate { get; set; }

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
        /// Delivery Date
        /// </summary>
        [DataMember]
        public string DeliveryDate { get; set; }

        /// <summary>
        /// Departure Date
        /// </summary>
        [DataMember]
        public string DepartureDate { get; set; }

        /// <summary>
        /// Priority
        /// </summary>
        [DataMember]
        public string Priority { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Order Group
        /// </summary>
        [DataMember]
        public string OrderGroup { get; set; }

        /// <summary>
        /// Extern Order ID
        /// </summary>
        [DataMember]
        public string ExternOrderID { get; set; }

        /// <summary>
        /// Consignee ID
        /// </summary>
        [DataMember]
        public string ConsigneeID { get; set; }

        /// <summary>
        /// Bill To ID
        /// </summary>
        [DataMember]
        public string BillToID { get; set; }

        /// <summary>
        /// Batch Flag
        /// </summary>
        [DataMember]
        public string BatchFlag { get; set; }

        /// <summary>
        /// Ship Together
        /// </summary>
        [DataMember]
        public string ShipTogether { get; set; }

        /// <summary>
        /// Order Value
        /// </summary>
        [DataMember]
        public string OrderValue { get; set; }

        /// <summary>
        /// Update Source
        /// </summary>
        [DataMember]
        public string UpdateSource { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Door
        /// </summary>
        [DataMember]
        public string Door { get; set; }

        /// <summary>
        /// Route
        /// </summary>
        [DataMember]
        public string Route { get; set; }

        /// <summary>
        /// Stop
        /// </summary>
        [DataMember]
        public string Stop { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Reference Num
        /// </summary>
        [DataMember]
        public string ReferenceNum { get; set; }

        /// <summary>
        /// Wave ID
        /// </summary>
        [DataMember]
        public string WaveID { get; set; }

        /// <summary>
        /// Driver Name
        /// </summary>
        [DataMember]
        public string DriverName { get; set; }

        /// <summary>
        /// Transportation Mode
        /// </summary>
        [DataMember]
        public string TransportationMode { get; set; }

        /// <summary>
        /// Operator
        /// </summary>
        [DataMember]
        public string Operator { get; set; }

        /// <summary>
        /// Operating Date
        /// </summary>
        [DataMember]
        public string OperatingDate { get; set; }

        /// <summary>
        /// Declarations Type
        /// </summary>
        [DataMember]
        public string DeclarationsType { get; set; }
    }
}
