using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Tracking Detail query conditions
    /// </summary>
    [DataContract]
    public class TrackingDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Bol ID
        /// </summary>
        [DataMember]
        public string BolID { get; set; }

        /// <summary>
        /// Delivery Order ID
        /// </summary>
        [DataMember]
        public string DeliveryOrderID { get; set; }

        /// <summary>
        /// Equipment Licence
        /// </summary>
        [DataMember]
        public string EquipmentLicence { get; set; }

        /// <summary>
        /// Carrier ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }

        /// <summary>
        /// Driver ID
        /// </summary>
        [DataMember]
        public string DriverID { get; set; }

        /// <summary>
        /// Driver Phone
        /// </summary>
        [DataMember]
        public string DriverPhone { get; set; }

        /// <summary>
        /// Tracking Date
        /// </summary>
        [DataMember]
        public string TrackingDate { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
