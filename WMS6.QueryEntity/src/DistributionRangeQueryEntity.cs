using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Distribution Range query conditions
    /// </summary>
    [DataContract]
    public class DistributionRangeQueryEntity : BaseQuery
    {
        /// <summary>
        /// Province
        /// </summary>
        [DataMember]
        public string Province { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// Counties
        /// </summary>
        [DataMember]
        public string Counties { get; set; }

        /// <summary>
        /// Carrier ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }
    }
}
