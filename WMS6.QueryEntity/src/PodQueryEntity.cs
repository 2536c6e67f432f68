using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Pod query conditions
    /// </summary>
    [DataContract]
    public class PodQueryEntity : BaseQuery
    {
        /// <summary>
        /// Delivery ID
        /// </summary>
        [DataMember]
        public string DeliveryID { get; set; }

        /// <summary>
        /// Pod ID
        /// </summary>
        [DataMember]
        public string PodID { get; set; }

        /// <summary>
        /// Carrier ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Bol ID
        /// </summary>
        [DataMember]
        public string BolID { get; set; }

        /// <summary>
        /// Signed By
        /// </summary>
        [DataMember]
        public string SignedBy { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Signed Date
        /// </summary>
        [DataMember]
        public string SignedDate { get; set; }
    }
}
