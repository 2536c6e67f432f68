using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Lane query conditions
    /// </summary>
    [DataContract]
    public class LaneQueryEntity : BaseQuery
    {
        /// <summary>
        /// Lane ID
        /// </summary>
        [DataMember]
        public string LaneID { get; set; }

        /// <summary>
        /// Lane Type
        /// </summary>
        [DataMember]
        public string LaneType { get; set; }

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
        /// Door
        /// </summary>
        [DataMember]
        public string Door { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Lane Seq
        /// </summary>
        [DataMember]
        public string LaneSeq { get; set; }

        /// <summary>
        /// Oh Type
        /// </summary>
        [DataMember]
        public string OhType { get; set; }
    }
}
