using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Movement query conditions
    /// </summary>
    [DataContract]
    public class MovementQueryEntity : BaseQuery
    {
        /// <summary>
        /// Movement ID
        /// </summary>
        [DataMember]
        public string MovementID { get; set; }

        /// <summary>
        /// Movement Type
        /// </summary>
        [DataMember]
        public string MovementType { get; set; }

        /// <summary>
        /// Reason Code
        /// </summary>
        [DataMember]
        public string ReasonCode { get; set; }

        /// <summary>
        /// Movement Date
        /// </summary>
        [DataMember]
        public string MovementDate { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
