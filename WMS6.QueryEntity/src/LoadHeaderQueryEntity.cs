using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Load Header query conditions
    /// </summary>
    [DataContract]
    public class LoadHeaderQueryEntity : BaseQuery
    {
        /// <summary>
        /// Load ID
        /// </summary>
        [DataMember]
        public string LoadID { get; set; }

        /// <summary>
        /// External ID
        /// </summary>
        [DataMember]
        public string ExternalID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Departure Time
        /// </summary>
        [DataMember]
        public string DepartureTime { get; set; }

        /// <summary>
        /// Carrier ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }

        /// <summary>
        /// Vehicle Number
        /// </summary>
        [DataMember]
        public string VehicleNumber { get; set; }

        /// <summary>
        /// Route
        /// </summary>
        [DataMember]
        public string Route { get; set; }

        /// <summary>
        /// Door
        /// </summary>
        [DataMember]
        public string Door { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public string CreatedDate { get; set; }
    }
}
